/*
 * Auto-exposure mode of Off, Once or Continuous, with codes under the high half 0x5006.
 */
namespace NorbeNor.SynView
{
    public enum LvExposureAuto : uint
    {
        Off = 0x50060000,
        Once = 0x50060001,
        Continuous = 0x50060002,
    }
}
