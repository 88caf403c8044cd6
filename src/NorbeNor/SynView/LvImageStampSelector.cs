namespace NorbeNor.SynView
{
    /// <summary>
    /// Stamp selector in which FrameID is listed first, though Timestamp holds the lower code.
    /// </summary>
    public enum LvImageStampSelector : uint
    {
        FrameID = 0x501a0001,
        Timestamp = 0x501a0000,
    }
}
