/*
 * Counter event sources with consecutive codes; Line17 and Line18 directly follow Line4.
 */
namespace NorbeNor.SynView;

public enum LvCounterEventSource : uint
{
    Off = 1343488000u,
    FrameTrigger = 1343488001u,
    TimerTick = 1343488002u,
    Line1 = 1343488003u,
    Line2 = 1343488004u,
    Line3 = 1343488005u,
    Line4 = 1343488006u,
    Line17 = 1343488007u,
    Line18 = 1343488008u
}
