/*
 * Codes naming the source of a special-purpose trigger: off, an I/O line, or one of eight actions.
 */
namespace NorbeNor.SynView
{
	public enum LvSpecialPurposeTriggerSource : uint
	{
		/// <summary>
		/// Action1 to Action8 take the low words 0x11 to 0x18, just above the lines.
		/// </summary>
		Action8 = 0x50180018,
		Action7 = 0x50180017,
		Action6 = 0x50180016,
		Action5 = 0x50180015,
		Action4 = 0x50180014,
		Action3 = 0x50180013,
		Action2 = 0x50180012,
		Action1 = 0x50180011,
		Line24 = 0x50180010,
		Line23 = 0x5018000F,
		Line22 = 0x5018000E,
		Line21 = 0x5018000D,
		Line20 = 0x5018000C,
		Line19 = 0x5018000B,
		Line18 = 0x5018000A,
		Line17 = 0x50180009,
		Line8 = 0x50180008,
		Line7 = 0x50180007,
		Line6 = 0x50180006,
		Line5 = 0x50180005,
		Line4 = 0x50180004,
		Line3 = 0x50180003,
		Line2 = 0x50180002,
		Line1 = 0x50180001,
		Off = 0x50180000,
	}
}
