namespace NorbeNor.SynView
{
    /// <summary>
    /// Interface transport types with the same low halves as LvDeviceType, so a direct cast between
    /// the two loses the member.
    /// </summary>
    public enum LvInterfaceType : uint
    {
        Custom = 0x50380000,
        GEV = 0x50380001,
        U3V = 0x50380002,
        ICUBE = 0x50380003,
        SIM = 0x50380004,
        iAM = 0x50380005,
    }
}
