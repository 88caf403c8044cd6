using System;
using System.Text;

namespace NorbeNor.SynView
{
    /// <summary>
    /// Library-wide calls: opening and closing the native library, its last error text, and the
    /// switch that turns non-zero statuses into LvException.
    /// </summary>
    public static class LvLibrary
    {
        /// <summary>
        /// The one throw flag of the library, read by the wrappers as LvGlobals.g_bThrowErrorEnabled.
        /// </summary>
        public static bool g_bThrowErrorEnabled
        {
            get { return LvGlobals.g_bThrowErrorEnabled; }
            set { LvGlobals.g_bThrowErrorEnabled = value; }
        }

        /// <summary>
        /// Opens the native library, which must precede opening a system, and registers the log id
        /// of the library's log lines.
        /// </summary>
        public static Int32 OpenLibrary()
        {
            Int32 Result = SynViewDll.LvOpenLibrary();
            if (Result == LvStatus.LVSTATUS_OK)
                LvGlobals.g_dwLogId = LvLogger.lvlog_Register("NorbeNor.SynView", "", 1);
            if (LvGlobals.g_bThrowErrorEnabled == true && Result != 0)
                throw new LvException(("NorbeNor::SynView::LvLibrary::OpenLibrary" + ": " + GetLastErrorMessage()), Result);
            return Result;
        }

        public static Int32 CloseLibrary()
        {
            Int32 Result = SynViewDll.LvCloseLibrary();
            if (LvGlobals.g_bThrowErrorEnabled == true && Result != 0)
                throw new LvException(("NorbeNor::SynView::LvLibrary::CloseLibrary" + ": " + GetLastErrorMessage()), Result);
            return Result;
        }

        /// <summary>
        /// The text of the native library's last error.
        /// </summary>
        public static string GetLastErrorMessage()
        {
            StringBuilder Message = new StringBuilder(2048);
            SynViewDll.LvGetLastErrorMessage(Message, (UInt64)Message.Capacity);
            return Message.ToString();
        }
    }
}
