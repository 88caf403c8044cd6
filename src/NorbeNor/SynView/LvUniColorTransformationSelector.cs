/*
 * A single code selecting the RGB-to-RGB color transformation.
 */
namespace NorbeNor.SynView
{
	public enum LvUniColorTransformationSelector : uint
	{
		RGBtoRGB = 0x50420000,
	}
}
