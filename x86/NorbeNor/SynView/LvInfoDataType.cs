/*
 * Data-type tags for info values, Unknown at 0 through Buffer at 0xD, one per value.
 */
using System;
namespace NorbeNor.SynView
{
public enum LvInfoDataType : uint
{
	SizeT = 0xC,
	UInt64 = 0x8,
	Int64 = 0x7,
	UInt32 = 0x6,
	Int32 = 0x5,
	UInt16 = 0x4,
	Int16 = 0x3,
	StringList = 0x2,
	String = 0x1,
	Buffer = 0xD,
	Bool = 0xB,
	Ptr = 0xA,
	Float64 = 0x9,
	Unknown = 0x0,
}
}
