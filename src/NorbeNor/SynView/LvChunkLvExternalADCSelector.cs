/*
 * Four external ADC selectors with consecutive codes, in numeric order from one.
 */
namespace NorbeNor.SynView;

public enum LvChunkLvExternalADCSelector : uint
{
    ExternalADC1 = 1347026944u,
    ExternalADC2 = 1347026945u,
    ExternalADC3 = 1347026946u,
    ExternalADC4 = 1347026947u
}
