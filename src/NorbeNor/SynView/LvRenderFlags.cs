/*
 * Rendering bit flags that combine with OR; None sets no bits.
 */
using System;

namespace NorbeNor.SynView
{
	[Flags]
	public enum LvRenderFlags : uint
	{
		None = 0x00000000,
		IgnoreInvalidWinHandle = 0x00000004,
		DontPaintIncomplete = 0x00000002,
		RepaintBackground = 0x00000001,
	}
}
