/*
 * Codes selecting one of eight user outputs; each low word is the number minus one, so UserOutput8
 * is 7.
 */
namespace NorbeNor.SynView
{
	public enum LvUserOutputSelector : uint
	{
		UserOutput8 = 0x504B0007,
		UserOutput7 = 0x504B0006,
		UserOutput6 = 0x504B0005,
		UserOutput5 = 0x504B0004,
		UserOutput4 = 0x504B0003,
		UserOutput3 = 0x504B0002,
		UserOutput2 = 0x504B0001,
		UserOutput1 = 0x504B0000,
	}
}
