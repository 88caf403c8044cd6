namespace NorbeNor.SynView
{
	/// <summary>
	/// The low byte is the bit depth; 0x00010000 marks the Bayer variants and 0x00100000 those
	/// without the 16 suffix, so Type12BitBayer16 is 0x0001000C.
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
