namespace NorbeNor.SynView
{
    /// <summary>
    /// Native status values; 0 is success.
    /// </summary>
    public static class LvStatus
    {
        public const int LVSTATUS_OK = 0;
    }
}
