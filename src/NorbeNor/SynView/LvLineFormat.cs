/*
 * Codes naming the electrical format of an I/O line, all sharing one upper word.
 */
namespace NorbeNor.SynView
{
	public enum LvLineFormat : uint
	{
		TriState = 0x50100001,
		OptoCoupled = 0x50100005,
		RS422 = 0x50100004,
		LVDS = 0x50100003,
		TTL = 0x50100002,
		NoConnect = 0x50100000,
	}
}
