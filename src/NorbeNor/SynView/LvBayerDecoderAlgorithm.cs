/*
 * Five Bayer decoder algorithms with consecutive codes; zero, the enum default, matches none.
 */
namespace NorbeNor.SynView;

public enum LvBayerDecoderAlgorithm : uint
{
    NearestNeighbour = 1346306048u,
    BilinearInterpolation = 1346306049u,
    BilinearColorCorrection = 1346306050u,
    PixelGrouping = 1346306051u,
    VariableGradient = 1346306052u
}
