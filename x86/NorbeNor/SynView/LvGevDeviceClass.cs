/*
 * One device class, Transmitter, at low word zero of 0x5051.
 */
namespace NorbeNor.SynView
{
public enum LvGevDeviceClass : uint
{
	Transmitter = 0x50510000,
}
}
