/*
 * Thirty-two codes that select an I/O line; all share the upper 16 bits 0x500E.
 */
namespace NorbeNor.SynView
{
	public enum LvLineSelector : uint
	{
		/// <summary>
		/// Each line's low word is its number minus one, so Line32 is 0x500E001F, or 31, and Line1
		/// is 0.
		/// </summary>
		Line32 = 0x500E001F,
		Line31 = 0x500E001E,
		Line30 = 0x500E001D,
		Line29 = 0x500E001C,
		Line28 = 0x500E001B,
		Line27 = 0x500E001A,
		Line26 = 0x500E0019,
		Line25 = 0x500E0018,
		Line24 = 0x500E0017,
		Line23 = 0x500E0016,
		Line22 = 0x500E0015,
		Line21 = 0x500E0014,
		Line20 = 0x500E0013,
		Line19 = 0x500E0012,
		Line18 = 0x500E0011,
		Line17 = 0x500E0010,
		Line16 = 0x500E000F,
		Line15 = 0x500E000E,
		Line14 = 0x500E000D,
		Line13 = 0x500E000C,
		Line12 = 0x500E000B,
		Line11 = 0x500E000A,
		Line10 = 0x500E0009,
		Line9 = 0x500E0008,
		Line8 = 0x500E0007,
		Line7 = 0x500E0006,
		Line6 = 0x500E0005,
		Line5 = 0x500E0004,
		Line4 = 0x500E0003,
		Line3 = 0x500E0002,
		Line2 = 0x500E0001,
		Line1 = 0x500E0000,
	}
}
