namespace NorbeNor.SynView
{
    /// <summary>
    /// Capture path choice of system default, socket or filter driver.
    /// </summary>
    public enum LvGevDeviceStreamCaptureMode : uint
    {
        SystemDefault = 0x503b0000,
        Socket = 0x503b0001,
        FilterDriver = 0x503b0002,
    }
}
