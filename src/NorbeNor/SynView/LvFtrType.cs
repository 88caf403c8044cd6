namespace NorbeNor.SynView
{
    using System;

    /// <summary>
    /// Feature value types 1 to 11 are declared in mixed order; zero is unnamed, so
    /// default(LvFtrType) matches no member.
    /// </summary>
    public enum LvFtrType : uint
    {
        Integer = 1,
        Float = 2,
        String = 3,
        Boolean = 5,
        Enumeration = 4,
        StringList = 8,
        Command = 6,
        Category = 7,
        Buffer = 10,
        Pointer = 9,
        Other = 11,
    }
}
