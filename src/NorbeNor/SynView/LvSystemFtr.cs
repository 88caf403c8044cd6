/*
 * Feature identifiers for the system: transport layer details, GenTL and GEV versions, interface
 * selection and addresses, and a display name.
 */
namespace NorbeNor.SynView
{
	public enum LvSystemFtr : uint
	{
		Info = 0x0F100000,
		LvSystemDisplayName = 0x04100000,
		/// <summary>
		/// The 0x021000xx identifiers count from TLVendorName at 0 to InterfaceType at 0x13; the
		/// display name and Info use other upper words.
		/// </summary>
		InterfaceType = 0x02100013,
		GenTLSFNCVersionMinor = 0x02100012,
		GenTLSFNCVersionMajor = 0x02100011,
		GevInterfaceDefaultGateway = 0x02100010,
		GevInterfaceDefaultSubnetMask = 0x0210000F,
		GevInterfaceDefaultIPAddress = 0x0210000E,
		GevInterfaceMACAddress = 0x0210000D,
		InterfaceID = 0x0210000C,
		InterfaceSelector = 0x0210000B,
		InterfaceUpdateList = 0x0210000A,
		GevVersionMinor = 0x02100009,
		GevVersionMajor = 0x02100008,
		GenTLVersionMinor = 0x02100007,
		GenTLVersionMajor = 0x02100006,
		TLType = 0x02100005,
		TLPath = 0x02100004,
		TLVersion = 0x02100003,
		TLID = 0x02100002,
		TLModelName = 0x02100001,
		TLVendorName = 0x02100000,
	}
}
