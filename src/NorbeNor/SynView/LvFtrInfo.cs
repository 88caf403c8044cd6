/*
 * Info keys fall in separate bands: 100–104 for feature flags and polling time, 200–213 for names
 * and text, 300–307 for enum entries, and 0x013000xx and 0x012000xx for device and interface
 * properties. The bands are declared out of value order, and no member is zero, so
 * default(LvFtrInfo) has no name.
 */
namespace NorbeNor.SynView
{
    public enum LvFtrInfo : uint
    {
        IsStreamable = 100,
        IsWrapped = 101,
        IsSelector = 102,
        IsCached = 103,
        PollingTime = 104,
        DeviceID = 19922944, // 0x01300000
        DeviceVendor = 19922945, // 0x01300001
        DeviceModel = 19922946, // 0x01300002
        DeviceTlType = 19922947, // 0x01300003
        DeviceDisplayName = 19922948, // 0x01300004
        DeviceAccessStatus = 19922949, // 0x01300005
        DeviceUserName = 19922950, // 0x01300006
        DeviceSerialNumber = 19922951, // 0x01300007
        DeviceVersion = 19922952, // 0x01300008
        /// <summary>
        /// Interface keys run only from 0x01200000 to 0x01200002.
        /// </summary>
        InterfaceID = 18874368, // 0x01200000
        InterfaceDisplayName = 18874369, // 0x01200001
        InterfaceTlType = 18874370, // 0x01200002

        EnumEntryName = 300,
        EnumEntryDisplayName = 301,
        EnumEntryDescription = 302,
        EnumEntryToolTip = 303,
        EnumEntryAccess = 304,
        EnumEntryValue = 305,
        EnumEntryCount = 306,
        EnumEntryNameMaxSize = 307,

        /// <summary>
        /// The 200 band skips 207, so iterate the named members rather than a numeric range.
        /// </summary>
        Name = 200,
        DisplayName = 201,
        Description = 202,
        PhysicalUnits = 203,
        ToolTip = 204,
        SymbolicConst = 205,
        SymbolicEnumConst = 206,
        SelectedFeatures = 208,
        SelectingFeatures = 209,
        SymbolicGroupConst = 210,
        ModuleName = 211,
        FitsTo32Bit = 212,
        TakeAsReadOnly = 213,
    }
}
