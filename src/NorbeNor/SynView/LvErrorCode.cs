namespace NorbeNor.SynView
{
    /// <summary>
    /// The success status under the name LvInterface compares with.
    /// </summary>
    public static class LvErrorCode
    {
        public const int LVERR_NO_ERROR = LvStatus.LVSTATUS_OK;
    }
}
