namespace NorbeNor.SynView
{
    /// <summary>
    /// IP configuration state, with None first, then PersistentIP, DHCP, LLA and ForceIP in rising
    /// order.
    /// </summary>
    public enum LvGevIPConfigurationStatus : uint
    {
        None = 0x50520000,
        PersistentIP = 0x50520001,
        DHCP = 0x50520002,
        LLA = 0x50520003,
        ForceIP = 0x50520004,
    }
}
