/*
 * Info selectors for a feature, grouped by range: 0x64 to 0x68 for the Is flags and polling time,
 * 0xC8 to 0xD5 for names and text, 0x12C to 0x133 for enum entries, and 0x1200000 and 0x1300000
 * upward for interface and device facts.
 */
namespace NorbeNor.SynView
{
public enum LvFtrInfo : uint
{
	DeviceVersion = 0x1300008,
	DeviceSerialNumber = 0x1300007,
	DeviceUserName = 0x1300006,
	DeviceAccessStatus = 0x1300005,
	DeviceDisplayName = 0x1300004,
	DeviceTlType = 0x1300003,
	DeviceModel = 0x1300002,
	DeviceVendor = 0x1300001,
	DeviceID = 0x1300000,
	InterfaceTlType = 0x1200002,
	InterfaceDisplayName = 0x1200001,
	InterfaceID = 0x1200000,
	EnumEntryNameMaxSize = 0x133,
	EnumEntryCount = 0x132,
	EnumEntryValue = 0x131,
	EnumEntryAccess = 0x130,
	EnumEntryToolTip = 0x12F,
	EnumEntryDescription = 0x12E,
	EnumEntryDisplayName = 0x12D,
	EnumEntryName = 0x12C,
	TakeAsReadOnly = 0xD5,
	FitsTo32Bit = 0xD4,
	ModuleName = 0xD3,
	SymbolicGroupConst = 0xD2,
	SelectingFeatures = 0xD1,
	SelectedFeatures = 0xD0,
	SymbolicEnumConst = 0xCE,
	SymbolicConst = 0xCD,
	ToolTip = 0xCC,
	PhysicalUnits = 0xCB,
	Description = 0xCA,
	DisplayName = 0xC9,
	Name = 0xC8,
	PollingTime = 0x68,
	IsCached = 0x67,
	IsSelector = 0x66,
	IsWrapped = 0x65,
	IsStreamable = 0x64,
}
}
