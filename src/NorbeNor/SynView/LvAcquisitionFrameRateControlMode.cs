/*
 * Two frame-rate control states; zero, the enum default, matches neither of them.
 */
namespace NorbeNor.SynView;

public enum LvAcquisitionFrameRateControlMode : uint
{
    Off = 1343029248u,
    On = 1343029249u
}
