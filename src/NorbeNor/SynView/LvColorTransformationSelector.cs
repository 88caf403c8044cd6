/*
 * Two color transformation selectors with consecutive codes, RGBtoRGB first.
 */
namespace NorbeNor.SynView;

public enum LvColorTransformationSelector : uint
{
    RGBtoRGB = 1344339968u,
    RGBtoYUV = 1344339969u
}
