/*
 * Declares the native entry points of sv.log.dll for logging, with every string parameter
 * marshalled as ANSI. lvlog_Register turns a string log id and its parent id into a uint, and the
 * enabled, write and block calls each take a uint dwLogId. The indent and receiver calls take no
 * arguments.
 */
using System.Runtime.InteropServices;

internal class LvLogger
{
	/// <summary>
	/// Returns an int rather than a bool, so callers test it against zero.
	/// </summary>
	[DllImport("sv.log.dll", EntryPoint = "lvlog_Enabled", CharSet = CharSet.Ansi)]
	public extern static int lvlog_Enabled(uint dwLogId, uint dwLogLevel);

	/// <summary>
	/// dwEnabledByDefault is passed as a uint flag, not a bool.
	/// </summary>
	[DllImport("sv.log.dll", EntryPoint = "lvlog_Register", CharSet = CharSet.Ansi)]
	public extern static uint lvlog_Register(string pszLogId, string pszParentLogId, uint dwEnabledByDefault);

	[DllImport("sv.log.dll", EntryPoint = "lvlog_WriteString", CharSet = CharSet.Ansi)]
	public extern static void lvlog_WriteString(uint dwLogId, uint dwLogLevel, string pszUserId, string pszMessage);

	[DllImport("sv.log.dll", EntryPoint = "lvlog_IncIndent", CharSet = CharSet.Ansi)]
	public extern static void lvlog_IncIndent();

	[DllImport("sv.log.dll", EntryPoint = "lvlog_DecIndent", CharSet = CharSet.Ansi)]
	public extern static void lvlog_DecIndent();

	[DllImport("sv.log.dll", EntryPoint = "lvlog_BeginBlock", CharSet = CharSet.Ansi)]
	public extern static void lvlog_BeginBlock(uint dwLogId);

	[DllImport("sv.log.dll", EntryPoint = "lvlog_EndBlock", CharSet = CharSet.Ansi)]
	public extern static void lvlog_EndBlock(uint dwLogId);

	[DllImport("sv.log.dll", EntryPoint = "lvlog_DiscoverReceiver", CharSet = CharSet.Ansi)]
	public extern static void lvlog_DiscoverReceiver();

	[DllImport("sv.log.dll", EntryPoint = "lvlog_WriteLoggerInfo", CharSet = CharSet.Ansi)]
	public extern static void lvlog_WriteLoggerInfo();
}
