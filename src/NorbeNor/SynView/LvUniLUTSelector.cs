/*
 * Codes selecting a lookup table by luminance or by color channel.
 */
namespace NorbeNor.SynView
{
	public enum LvUniLUTSelector : uint
	{
		Blue = 0x50560003,
		Green = 0x50560002,
		Red = 0x50560001,
		Luminance = 0x50560000,
	}
}
