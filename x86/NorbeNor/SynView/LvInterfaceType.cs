namespace NorbeNor.SynView
{
public enum LvInterfaceType : uint
{
	/// <summary>
	/// The high word is 0x5038 for every entry here. LvDeviceType uses 0x503A.
	/// </summary>
	iAM = 0x50380005,
	SIM = 0x50380004,
	ICUBE = 0x50380003,
	U3V = 0x50380002,
	GEV = 0x50380001,
	Custom = 0x50380000,
}
}
