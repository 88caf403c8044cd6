/*
 * Feature value types: Integer through Category run 1 to 7, the rest 8 to 0xB.
 */
using System;
namespace NorbeNor.SynView
{
public enum LvFtrType : uint
{
	Other = 0xB,
	StringList = 0x8,
	Category = 0x7,
	Command = 0x6,
	Boolean = 0x5,
	Enumeration = 0x4,
	String = 0x3,
	Float = 0x2,
	Integer = 0x1,
	Buffer = 0xA,
	Pointer = 0x9,
}
}
