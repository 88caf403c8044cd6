/*
 * Exposure mode with a single member, Timed; no other value has a name.
 */
namespace NorbeNor.SynView
{
    public enum LvExposureMode : uint
    {
        Timed = 0x500c0000,
    }
}
