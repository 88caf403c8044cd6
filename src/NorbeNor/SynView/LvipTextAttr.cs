using System;

namespace NorbeNor.SynView
{
	/// <remarks>LVIP_TEXTATTR enumerates  the text attributes parameter of the #lv_ip_text_xyz() functions</remarks>
	[Flags]
	public enum LvipTextAttr : uint
	{
		/// <remarks>0x00000000 No attributes set</remarks>
		None = 0x00000000,

		/// <remarks>0x00008000  shadow to the left of text</remarks>
		ShadowL = 0x0000FF00 & (0x0100 << 7),

		/// <remarks>0x00004000  shadow to the right of text</remarks>
		ShadowR = 0x0000FF00 & (0x0100 << 6),

		/// <remarks>0x00002000  shadow above text</remarks>
		ShadowT = 0x0000FF00 & (0x0100 << 5),

		/// <remarks>0x00001000  shadow below text</remarks>
		ShadowB = 0x0000FF00 & (0x0100 << 4),

		/// <remarks>0x00000800  shadow to left and above text</remarks>
		ShadowLT = 0x0000FF00 & (0x0100 << 3),

		/// <remarks>0x00000400  shadow to left and below text</remarks>
		ShadowLB = 0x0000FF00 & (0x0100 << 2),

		/// <remarks>0x00000200  shadow to right and above text</remarks>
		ShadowRT = 0x0000FF00 & (0x0100 << 1),

		/// <remarks>0x00000100  shadow to right and below text</remarks>
		ShadowRB = 0x0000FF00 & (0x0100 << 0),

		/// <remarks>0x0000FF00  shadows and outlines of text</remarks>
		Outline = 0x0000FF00,   /* shadows and outlines */

		/// <remarks>0x00000100  shadow to the right and below text</remarks>
		Shadow = ShadowRB,

		/// <remarks>0x00000010  nonanti-aliased text rendering</remarks>
		Nonantialiased = 0x00000010,

		/// <remarks>0x00000008  strike out</remarks>
		Strikeout = 0x00000008,

		/// <remarks>0x00000004  underline text</remarks>
		Underline = 0x00000004,

		/// <remarks>0x00000002  italic text</remarks>
		Italic = 0x00000002,

		/// <remarks>0x00000001  bold text</remarks>
		Bold = 0x00000001
	}
}
