/*
 * Selects a lookup table by red, green or blue channel, or by luminance.
 */
namespace NorbeNor.SynView
{
	public enum LvLUTSelector : uint
	{
		Blue = 0x502D0003,
		Green = 0x502D0002,
		Red = 0x502D0001,
		Luminance = 0x502D0000,
	}
}
