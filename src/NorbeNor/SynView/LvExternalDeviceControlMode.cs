/*
 * Control-mode enum whose only named value is Custom.
 */
namespace NorbeNor.SynView
{
    public enum LvExternalDeviceControlMode : uint
    {
        Custom = 0x50240000,
    }
}
