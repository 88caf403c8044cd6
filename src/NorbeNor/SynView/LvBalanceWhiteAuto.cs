/*
 * Three white balance settings: off, once, and continuous, with consecutive explicit codes.
 */
namespace NorbeNor.SynView;

public enum LvBalanceWhiteAuto : uint
{
    Off = 1347420160u,
    Once = 1347420161u,
    Continuous = 1347420162u
}
