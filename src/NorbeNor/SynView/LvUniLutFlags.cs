using System;

namespace NorbeNor.SynView
{
	/// <remarks>LVUNILUT_FLAGS enumerates flags for the #LVUNILUT_TABLE_SET structure</remarks>
	[Flags]
	public enum LvUniLutFlags : uint
	{
		/// <remarks>0x00000000 LVUNILUT_FLAG_NONE  no flags</remarks>
		None = 0x00000000,

		/// <remarks>0x00000001 LVUNILUT_FLAG_HW_LUT  Use the hardware LUT if available</remarks>
		HwLut = 0x00000001,

	}
}
