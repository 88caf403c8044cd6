/*
 * Three AOI modes with consecutive codes, each set explicitly rather than by position.
 */
namespace NorbeNor.SynView;

public enum LvAOIMode : uint
{
    Automatic = 1342439424u,
    ClipOnTransfer = 1342439425u,
    Manual = 1342439426u
}
