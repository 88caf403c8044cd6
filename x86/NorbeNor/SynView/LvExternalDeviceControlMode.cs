/*
 * One control mode, Custom, at low word zero of 0x5024.
 */
namespace NorbeNor.SynView
{
public enum LvExternalDeviceControlMode : uint
{
	Custom = 0x50240000,
}
}
