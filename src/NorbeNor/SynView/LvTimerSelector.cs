/*
 * Codes selecting one of four timers; each low word is the number minus one.
 */
namespace NorbeNor.SynView
{
	public enum LvTimerSelector : uint
	{
		Timer4 = 0x50150003,
		Timer3 = 0x50150002,
		Timer2 = 0x50150001,
		Timer1 = 0x50150000,
	}
}
