/*
 * Lists the area-scan and line-scan codes, which share the high half 0x5001.
 */
namespace NorbeNor.SynView
{
    public enum LvDeviceScanType : uint
    {
        Areascan = 0x50010000,
        Linescan = 0x50010001,
    }
}
