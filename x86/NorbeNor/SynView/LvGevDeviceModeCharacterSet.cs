/*
 * One character set, UTF8, at low word zero of 0x502E.
 */
namespace NorbeNor.SynView
{
public enum LvGevDeviceModeCharacterSet : uint
{
	UTF8 = 0x502E0000,
}
}
