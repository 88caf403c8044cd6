/*
 * Defines a single clock selector; a default-initialized value matches no named member.
 */
namespace NorbeNor.SynView;

public enum LvDeviceClockSelector : uint
{
    SensorDigitization = 1342308352u
}
