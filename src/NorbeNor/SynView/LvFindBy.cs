/*
 * Search keys valued 0 to 7 in mixed declaration order, plus Any at 99; the default value is
 * UserID.
 */
namespace NorbeNor.SynView
{
    public enum LvFindBy : uint
    {
        Any = 0x63, // 99
        DisplayName = 4,
        GevIPAddress = 5,
        GevMACAddress = 6,
        ModelName = 2,
        SerialNumber = 7,
        TLType = 3,
        UserID = 0,
        VendorName = 1,
    }
}
