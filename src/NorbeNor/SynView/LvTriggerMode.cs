/*
 * Codes switching triggering on or off.
 */
namespace NorbeNor.SynView
{
	public enum LvTriggerMode : uint
	{
		On = 0x50080001,
		Off = 0x50080000,
	}
}
