/*
 * Drive direction codes for one power switch: off, plus or minus.
 */
namespace NorbeNor.SynView
{
	public enum LvPowerSwitchDrive : uint
	{
		Minus = 0x50290002,
		Plus = 0x50290001,
		Off = 0x50290000,
	}
}
