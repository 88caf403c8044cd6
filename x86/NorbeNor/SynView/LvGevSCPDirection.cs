/*
 * One stream channel direction, Transmitter, at low word zero of 0x5053.
 */
namespace NorbeNor.SynView
{
public enum LvGevSCPDirection : uint
{
	Transmitter = 0x50530000,
}
}
