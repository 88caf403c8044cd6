/*
 * Two info selectors, Id at 0 and Value at 1, so the default value is Id.
 */
namespace NorbeNor.SynView
{
    public enum LvEventDataInfo : uint
    {
        Id = 0x00000000,
        Value = 0x00000001,
    }
}
