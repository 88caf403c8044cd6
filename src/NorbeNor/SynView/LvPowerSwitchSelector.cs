/*
 * Codes picking one of four power switches; each low word is the number minus one.
 */
namespace NorbeNor.SynView
{
	public enum LvPowerSwitchSelector : uint
	{
		PowerSwitch4 = 0x50280003,
		PowerSwitch3 = 0x50280002,
		PowerSwitch2 = 0x50280001,
		PowerSwitch1 = 0x50280000,
	}
}
