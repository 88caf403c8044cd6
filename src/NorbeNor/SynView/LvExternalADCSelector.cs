/*
 * Selects one of four external ADCs; the low half is the ADC number minus one.
 */
namespace NorbeNor.SynView
{
    public enum LvExternalADCSelector : uint
    {
        ExternalADC1 = 0x50250000,
        ExternalADC2 = 0x50250001,
        ExternalADC3 = 0x50250002,
        ExternalADC4 = 0x50250003,
    }
}
