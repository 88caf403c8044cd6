/*
 * The same off, plus and minus choices as single-switch drive, under their own upper word.
 */
namespace NorbeNor.SynView
{
	public enum LvPowerSwitchDriveAll : uint
	{
		Minus = 0x502A0002,
		Plus = 0x502A0001,
		Off = 0x502A0000,
	}
}
