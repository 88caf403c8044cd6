/*
 * Codes naming a transport layer type; Mixed is low word 0 and Custom is 1.
 */
namespace NorbeNor.SynView
{
	public enum LvTLType : uint
	{
		iAM = 0x50370006,
		SIM = 0x50370005,
		ICUBE = 0x50370004,
		U3V = 0x50370003,
		GEV = 0x50370002,
		Mixed = 0x50370000,
		Custom = 0x50370001,
	}
}
