namespace NorbeNor.SynView
{
    /// <summary>
    /// Direction enum whose only named value is Transmitter.
    /// </summary>
    public enum LvGevSCPDirection : uint
    {
        Transmitter = 0x50530000,
    }
}
