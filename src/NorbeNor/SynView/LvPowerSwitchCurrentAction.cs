/*
 * Codes naming what a power switch is doing, from idle to drive.
 */
namespace NorbeNor.SynView
{
	public enum LvPowerSwitchCurrentAction : uint
	{
		Drive = 0x50270004,
		AdjustPosition = 0x50270003,
		Calibrate = 0x50270002,
		Pulse = 0x50270001,
		Idle = 0x50270000,
	}
}
