/*
 * Bit flags choosing which feature groups to save; All is 0x0F, and IgnoreModel and IgnoreVersion
 * sit above those low bits.
 */
using System;

namespace NorbeNor.SynView
{
	[Flags]
	public enum LvSaveFlag : uint
	{
		IgnoreModel = 0x00000200,
		IgnoreVersion = 0x00000100,
		All = 0x0000000F,
		GenTlFtr = 0x00000004,
		LocalFtr = 0x00000002,
		RemoteFtr = 0x00000001,
		None = 0x00000000,
	}
}
