/*
 * Codes choosing how rendering places an image: full size, scaled to fit, to a size, or to tiles.
 */
namespace NorbeNor.SynView
{
	public enum LvRenderType : uint
	{
		ScaleToTiles = 0x50440003,
		ScaleToSize = 0x50440002,
		ScaleToFit = 0x50440001,
		FullSize = 0x50440000,
	}
}
