/*
 * Four external ADCs; the low word is the ADC number minus one.
 */
namespace NorbeNor.SynView
{
public enum LvExternalADCSelector : uint
{
	ExternalADC4 = 0x50250003,
	ExternalADC3 = 0x50250002,
	ExternalADC2 = 0x50250001,
	ExternalADC1 = 0x50250000,
}
}
