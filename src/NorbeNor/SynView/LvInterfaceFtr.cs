/*
 * Interface feature codes: one 0x0F2 code for Info, one 0x042 code for the display name, and
 * 0x022000xx codes whose low halves cover 0x00 to 0x19 without gaps. Several members alias a
 * single value.
 */
namespace NorbeNor.SynView
{
public enum LvInterfaceFtr : uint
{
    Info = 0x0f200000,

    InterfaceID = 0x02200000u,
    InterfaceDisplayName = 0x04200000u,
    /// <summary>
    /// Alias of InterfaceDisplayName; ToString on a shared value may return either name.
    /// </summary>
    LvInterfaceDisplayName = 0x04200000u,
    InterfaceType = 0x02200001,
    InterfaceTLVersionMajor = 0x02200013,
    InterfaceTLVersionMinor = 0x02200014,
    DeviceID = 0x0220000A,
    DeviceType = 0x02200017,
    DeviceTLVersionMajor = 0x02200015,
    DeviceTLVersionMinor = 0x02200016,
    DeviceDisplayName = 0x02200019,
    DeviceVersion = 0x02200018,
    DeviceSerialNumber = 0x02200012,
    /// <summary>
    /// Alias of DeviceSerialNumber.
    /// </summary>
    LvDeviceSerialNumber = 0x02200012,
    DeviceUpdateList = 0x02200008,
    DeviceUserID = 0x02200011,
    /// <summary>
    /// Alias of DeviceUserID.
    /// </summary>
    LvDeviceUserID = 0x02200011,
    DeviceSelector = 0x02200009,
    DeviceVendorName = 0x0220000B,
    DeviceModelName = 0x0220000C,
    DeviceAccessStatus = 0x0220000D,
    GevInterfaceGatewaySelector = 0x02200002,
    GevInterfaceGateway = 0x02200003,
    GevInterfaceMACAddress = 0x02200004,
    /// <summary>
    /// Alias of GevInterfaceMACAddress.
    /// </summary>
    GevMACAddress = 0x02200004,
    GevInterfaceSubnetSelector = 0x02200005,
    GevInterfaceSubnetIPAddress = 0x02200006,
    GevInterfaceSubnetMask = 0x02200007,
    GevDeviceIPAddress = 0x0220000E,
    GevDeviceMACAddress = 0x02200010,
    GevDeviceSubnetMask = 0x0220000F,
}
}
