/*
 * Three black level settings: off, once, and continuous, with consecutive explicit codes.
 */
namespace NorbeNor.SynView;

public enum LvBlackLevelAuto : uint
{
    Off = 1344208896u,
    Once = 1344208897u,
    Continuous = 1344208898u
}
