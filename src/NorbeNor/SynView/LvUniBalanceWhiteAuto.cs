/*
 * Codes that set white balance auto to off or once.
 */
namespace NorbeNor.SynView
{
	public enum LvUniBalanceWhiteAuto : uint
	{
		Once = 0x50410001,
		Off = 0x50410000,
	}
}
