namespace NorbeNor.SynView
{
	/// <summary>
	/// The low byte is the bit depth and the 0x0010 and 0x0001 bits mark Bayer variants, so
	/// Type12BitBayer16 is 0x0001000C.
	/// </summary>
	public enum LvipLutType : uint
	{
		Type12BitBayer16 = 0x0001000C,
		Type10BitBayer16 = 0x0001000A,
		UniBayer16 = 0x00010000,
		Type12BitBayer = 0x0011000C,
		Type10BitBayer = 0x0011000A,
		Type8BitBayer = 0x00110008,
		UniBayer = 0x00110000,
		Type12Bit = 0x0000000C,
		Type10Bit = 0x0000000A,
		Type8Bit = 0x00000008,
		Uni = 0x00000000
	}
}
