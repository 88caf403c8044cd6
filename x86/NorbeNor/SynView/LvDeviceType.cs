namespace NorbeNor.SynView
{
/// <summary>
/// Every entry here uses the high word 0x503A, while LvInterfaceType uses 0x5038.
/// </summary>
public enum LvDeviceType : uint
{
	iAM = 0x503A0005,
	SIM = 0x503A0004,
	ICUBE = 0x503A0003,
	U3V = 0x503A0002,
	GEV = 0x503A0001,
	Custom = 0x503A0000,
}
}
