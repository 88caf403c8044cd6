/*
 * On/off switch for event notification, as two adjacent uint codes.
 */
namespace NorbeNor.SynView
{
public enum LvEventNotification : uint
{
	On = 0x50360001,
	Off = 0x50360000,
}
}
