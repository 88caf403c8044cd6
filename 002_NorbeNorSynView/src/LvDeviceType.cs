namespace NorbeNor.SynView
{
/// <summary>
/// iAM uses the high word 0x5038, like LvInterfaceType, while every other entry here uses 0x503A.
/// </summary>
public enum LvDeviceType : uint
{
	iAM = 0x50380005,
	SIM = 0x503A0004,
	ICUBE = 0x503A0003,
	U3V = 0x503A0002,
	GEV = 0x503A0001,
	Custom = 0x503A0000,
}
}
