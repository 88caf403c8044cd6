namespace NorbeNor.SynView
{
    /// <summary>
    /// Auto-gain mode of Off, Once or Continuous, laid out the same way as LvExposureAuto.
    /// </summary>
    public enum LvGainAuto : uint
    {
        Off = 0x501d0000,
        Once = 0x501d0001,
        Continuous = 0x501d0002,
    }
}
