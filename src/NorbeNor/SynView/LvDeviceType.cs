/*
 * Device transport types whose low halves 0 to 5 match LvInterfaceType, though the high halves
 * differ.
 */
namespace NorbeNor.SynView
{
    public enum LvDeviceType : uint
    {
        Custom = 0x503a0000,
        GEV = 0x503a0001,
        U3V = 0x503a0002,
        ICUBE = 0x503a0003,
        SIM = 0x503a0004,
        iAM = 0x503a0005,
    }
}
