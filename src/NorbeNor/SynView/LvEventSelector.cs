/*
 * Selects which event to configure: the log, five smart-app kinds or dropped triggers, numbered
 * from 0x50350000 upward without gaps.
 */
namespace NorbeNor.SynView
{
    public enum LvEventSelector : uint
    {
        LvLog = 0x50350000,
        LvSmartAppLog = 0x50350001,
        LvSmartAppString = 0x50350002,
        LvSmartAppInt = 0x50350003,
        LvSmartAppUint = 0x50350004,
        LvSmartAppRegister = 0x50350005,
        LvTriggerDropped = 0x50350006,
    }
}
