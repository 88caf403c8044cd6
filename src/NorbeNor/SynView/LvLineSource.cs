/*
 * Codes choosing the signal that drives an output line: off, exposure, timers, user outputs or
 * counters.
 */
namespace NorbeNor.SynView
{
	public enum LvLineSource : uint
	{
		/// <summary>
		/// Low words climb from Off at 0 to Counter4 at 0x11, so each group sits in one unbroken
		/// run.
		/// </summary>
		Counter4 = 0x50110011,
		Counter3 = 0x50110010,
		Counter2 = 0x5011000F,
		Counter1 = 0x5011000E,
		UserOutput8 = 0x5011000D,
		UserOutput7 = 0x5011000C,
		UserOutput6 = 0x5011000B,
		UserOutput5 = 0x5011000A,
		UserOutput4 = 0x50110009,
		UserOutput3 = 0x50110008,
		UserOutput2 = 0x50110007,
		UserOutput1 = 0x50110006,
		Timer4Active = 0x50110005,
		Timer3Active = 0x50110004,
		Timer2Active = 0x50110003,
		Timer1Active = 0x50110002,
		ExposureActive = 0x50110001,
		Off = 0x50110000,
	}
}
