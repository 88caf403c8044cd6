/*
 * Codes binding a power switch to no ADC or to external ADC 1 to 4.
 */
namespace NorbeNor.SynView
{
	public enum LvPowerSwitchBoundADC : uint
	{
		None = 0x502B0000,
		ExternalADC4 = 0x502B0004,
		ExternalADC3 = 0x502B0003,
		ExternalADC2 = 0x502B0002,
		ExternalADC1 = 0x502B0001,
	}
}
