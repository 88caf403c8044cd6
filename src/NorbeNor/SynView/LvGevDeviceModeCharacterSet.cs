namespace NorbeNor.SynView
{
    /// <summary>
    /// Character-set enum whose only named value is UTF8.
    /// </summary>
    public enum LvGevDeviceModeCharacterSet : uint
    {
        UTF8 = 0x502e0000,
    }
}
