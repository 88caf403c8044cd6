/*
 * Control channel access modes, OpenAccess at 0 up to ControlAccessSwitchoverActive at 3.
 */
namespace NorbeNor.SynView
{
public enum LvGevCCP : uint
{
	ControlAccessSwitchoverActive = 0x50300003,
	ControlAccess = 0x50300002,
	ExclusiveAccess = 0x50300001,
	OpenAccess = 0x50300000,
}
}
