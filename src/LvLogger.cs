/*
 * Binds functions exported by the native library sv.log.x64.dll as static extern methods, so
 * managed code can call that logger directly. The class adds no managed logic, and each method
 * forwards its arguments to the matching export.
 */
using System.Runtime.InteropServices;

class LvLogger {
    [DllImport("sv.log.x64.dll", EntryPoint = "lvlog_Enabled")]
    public extern static int lvlog_Enabled(uint dwLogId, uint dwLogLevel);

    /// <summary>
    /// No CharSet is set, so the string parameters here and in lvlog_WriteString are marshalled
    /// with the DllImport default, which is ANSI.
    /// </summary>
    [DllImport("sv.log.x64.dll", EntryPoint = "lvlog_Register")]
    public extern static uint lvlog_Register(string pszLogId, string pszParentLogId, uint dwEnabledByDefault);

    [DllImport("sv.log.x64.dll", EntryPoint = "lvlog_WriteString")]
    public extern static void lvlog_WriteString(uint dwLogId, uint dwLogLevel, string pszUserId, string pszMessage);

    /// <summary>
    /// Unlike lvlog_BeginBlock and lvlog_EndBlock, the indent calls take no log id.
    /// </summary>
    [DllImport("sv.log.x64.dll", EntryPoint = "lvlog_IncIndent")]
    public extern static void lvlog_IncIndent();

    [DllImport("sv.log.x64.dll", EntryPoint = "lvlog_DecIndent")]
    public extern static void lvlog_DecIndent();

    [DllImport("sv.log.x64.dll", EntryPoint = "lvlog_BeginBlock")]
    public extern static void lvlog_BeginBlock(uint dwLogId);

    [DllImport("sv.log.x64.dll", EntryPoint = "lvlog_EndBlock")]
    public extern static void lvlog_EndBlock(uint dwLogId);

    [DllImport("sv.log.x64.dll", EntryPoint = "lvlog_DiscoverReceiver")]
    public extern static void lvlog_DiscoverReceiver();

    [DllImport("sv.log.x64.dll", EntryPoint = "lvlog_WriteLoggerInfo")]
    public extern static void lvlog_WriteLoggerInfo();
}
