/*
 * Codes naming what starts a timer: off, the frame trigger, a counter end, or a user output.
 */
namespace NorbeNor.SynView
{
	public enum LvTimerTriggerSource : uint
	{
		/// <summary>
		/// UserOutput1 to UserOutput8 take the low words 6 to 0x0D, after the four counter ends.
		/// </summary>
		UserOutput8 = 0x5016000D,
		UserOutput7 = 0x5016000C,
		UserOutput6 = 0x5016000B,
		UserOutput5 = 0x5016000A,
		UserOutput4 = 0x50160009,
		UserOutput3 = 0x50160008,
		UserOutput2 = 0x50160007,
		UserOutput1 = 0x50160006,
		Counter4End = 0x50160005,
		Counter3End = 0x50160004,
		Counter2End = 0x50160003,
		Counter1End = 0x50160002,
		FrameTrigger = 0x50160001,
		Off = 0x50160000,
	}
}
