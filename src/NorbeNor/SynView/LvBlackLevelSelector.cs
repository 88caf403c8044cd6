/*
 * Three black level selectors; All takes the lowest code, and the taps follow.
 */
namespace NorbeNor.SynView;

public enum LvBlackLevelSelector : uint
{
    All = 1344143360u,
    Tap1 = 1344143361u,
    Tap2 = 1344143362u
}
