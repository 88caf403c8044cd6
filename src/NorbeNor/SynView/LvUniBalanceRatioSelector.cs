/*
 * Codes selecting the red, green or blue white-balance ratio.
 */
namespace NorbeNor.SynView
{
	public enum LvUniBalanceRatioSelector : uint
	{
		Blue = 0x50400002,
		Green = 0x50400001,
		Red = 0x50400000,
	}
}
