namespace NorbeNor.SynView
{
    /// <summary>
    /// LUT mode of Direct or BalanceWhite, with codes from 0x504e0000.
    /// </summary>
    public enum LvLUTMode : uint
    {
        Direct = 0x504e0000,
        BalanceWhite = 0x504e0001,
    }
}
