namespace NorbeNor.SynView
{
    /// <summary>
    /// Device class enum whose only named value is Transmitter.
    /// </summary>
    public enum LvGevDeviceClass : uint
    {
        Transmitter = 0x50510000,
    }
}
