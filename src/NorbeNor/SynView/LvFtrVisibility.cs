namespace NorbeNor.SynView
{
    /// <summary>
    /// Visibility levels rise from Beginner at 0 to Invisible at 3.
    /// </summary>
    public enum LvFtrVisibility : uint
    {
        Beginner = 0,
        Expert = 1,
        Guru = 2,
        Invisible = 3,
    }
}
