/*
 * Codes naming a stream's transport kind, from Custom at zero to iAM.
 */
namespace NorbeNor.SynView
{
	public enum LvStreamType : uint
	{
		iAM = 0x503D0005,
		SIM = 0x503D0004,
		ICUBE = 0x503D0003,
		U3V = 0x503D0002,
		GEV = 0x503D0001,
		Custom = 0x503D0000,
	}
}
