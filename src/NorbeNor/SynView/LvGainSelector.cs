namespace NorbeNor.SynView
{
    /// <summary>
    /// Gain channel selector for all, analog-all or digital-all, with codes from 0x501c0000.
    /// </summary>
    public enum LvGainSelector : uint
    {
        All = 0x501c0000,
        AnalogAll = 0x501c0001,
        DigitalAll = 0x501c0002,
    }
}
