namespace NorbeNor.SynView
{
    /// <summary>
    /// Native status values; 0 is success under both names.
    /// </summary>
    public static class LvStatus
    {
        public const int LVSTATUS_OK = 0;
        public const int LV_OK = LVSTATUS_OK;
    }
}
