/*
 * Image option bits that combine; JpegReadHeaderOnly and BmpForceBottomUp share 0x8000, and
 * JpegConvertToBgr and BmpForceTopDown share 0x4000, so each pair is one value.
 */
using System;

namespace NorbeNor.SynView
{
	[Flags]
	public enum LvipOption : uint
	{
		None = 0x00000000,
		WbCorrectFactors = 0x00100000,
		JpegReadHeaderOnly = 0x00008000,
		JpegConvertToBgr = 0x00004000,
		BmpForceBottomUp = 0x00008000,
		BmpForceTopDown = 0x00004000,
		TiffConvertTo16Bit = 0x00002000,
		ReallocateDst = 0x00001000,
	}
}
