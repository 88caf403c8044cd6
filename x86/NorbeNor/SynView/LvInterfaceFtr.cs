/*
 * Interface feature codes: 0x2200000 to 0x2200019 hold the interface and per-device items,
 * 0x4200000 the display name and 0xF200000 Info. Four pairs of names share a value, so either name
 * of a pair selects the same feature.
 */
namespace NorbeNor.SynView
{
public enum LvInterfaceFtr : uint
{
	Info = 0xF200000,
	InterfaceDisplayName = 0x4200000,
	DeviceDisplayName = 0x2200019,
	DeviceVersion = 0x2200018,
	DeviceSerialNumber = 0x2200012,
	DeviceAccessStatus = 0x220000D,
	DeviceID = 0x220000A,
	GevInterfaceMACAddress = 0x2200004,
	InterfaceType = 0x2200001,
	InterfaceID = 0x2200000,
	/// <summary>
	/// Equal to InterfaceDisplayName.
	/// </summary>
	LvInterfaceDisplayName = 0x4200000,
	DeviceType = 0x2200017,
	DeviceTLVersionMinor = 0x2200016,
	DeviceTLVersionMajor = 0x2200015,
	InterfaceTLVersionMinor = 0x2200014,
	InterfaceTLVersionMajor = 0x2200013,
	/// <summary>
	/// Equal to DeviceSerialNumber.
	/// </summary>
	LvDeviceSerialNumber = 0x2200012,
	LvDeviceUserID = 0x2200011,
	/// <summary>
	/// Equal to LvDeviceUserID.
	/// </summary>
	DeviceUserID = 0x2200011,
	GevDeviceMACAddress = 0x2200010,
	GevDeviceSubnetMask = 0x220000F,
	GevDeviceIPAddress = 0x220000E,
	DeviceModelName = 0x220000C,
	DeviceVendorName = 0x220000B,
	DeviceSelector = 0x2200009,
	DeviceUpdateList = 0x2200008,
	GevInterfaceSubnetMask = 0x2200007,
	GevInterfaceSubnetIPAddress = 0x2200006,
	GevInterfaceSubnetSelector = 0x2200005,
	/// <summary>
	/// Equal to GevInterfaceMACAddress.
	/// </summary>
	GevMACAddress = 0x2200004,
	GevInterfaceGateway = 0x2200003,
	GevInterfaceGatewaySelector = 0x2200002,
}
}
