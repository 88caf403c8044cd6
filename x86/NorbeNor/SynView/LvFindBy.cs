/*
 * Keys for locating a device; Any sits apart at 0x63, the others fill 0 to 7.
 */
namespace NorbeNor.SynView
{
public enum LvFindBy : uint
{
	Any = 0x00000063,
	SerialNumber = 0x00000007,
	GevIPAddress = 0x00000005,
	DisplayName = 0x00000004,
	TLType = 0x00000003,
	ModelName = 0x00000002,
	VendorName = 0x00000001,
	UserID = 0x00000000,
	GevMACAddress = 0x00000006,
}
}
