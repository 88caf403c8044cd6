/*
 * Event feature codes that share the 0x0150 high half and count up from zero.
 */
namespace NorbeNor.SynView
{
    public enum LvEventFtr : uint
    {
        EventType = 0x01500000,
        NumInQueue = 0x01500001,
        NumFired = 0x01500002,
    }
}
