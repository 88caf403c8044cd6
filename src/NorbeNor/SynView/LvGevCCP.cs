namespace NorbeNor.SynView
{
    /// <summary>
    /// Control-channel access modes from open to switchover-active, with codes from 0x50300000.
    /// </summary>
    public enum LvGevCCP : uint
    {
        OpenAccess = 0x50300000,
        ExclusiveAccess = 0x50300001,
        ControlAccess = 0x50300002,
        ControlAccessSwitchoverActive = 0x50300003,
    }
}
