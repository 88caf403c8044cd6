/*
 * Image attribute bits that combine for alignment, bottom-up order, supervision and data
 * ownership; None is zero.
 */
using System;

namespace NorbeNor.SynView
{
	[Flags]
	public enum LvipImgAttr : uint
	{
		None = 0,
		NotDataOwner = 0x00000800,
		Supervised = 0x00000020,
		SSEAligned = 0x00000010,
		QWordAligned = 0x00000008,
		DWordAligned = 0x00000004,
		BottomUp = 0x00000002
	}
}
