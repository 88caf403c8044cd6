namespace NorbeNor.SynView
{
    using System;

    /// <summary>
    /// Info value data types run from 0 to 13 without gaps, with Unknown at 0, so a default value
    /// reads as Unknown.
    /// </summary>
    public enum LvInfoDataType : uint
    {
        Unknown = 0,
        String = 1,
        StringList = 2,
        Int16 = 3,
        UInt16 = 4,
        Int32 = 5,
        UInt32 = 6,
        Int64 = 7,
        UInt64 = 8,
        Float64 = 9,
        Ptr = 10,
        Bool = 11,
        SizeT = 12,
        Buffer = 13,
    }
}
