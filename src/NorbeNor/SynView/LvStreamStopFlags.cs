/*
 * Stop flags for a stream; Kill sets bit 0 and Default sets none.
 */
namespace NorbeNor.SynView
{
	[System.Flags]
	public enum LvStreamStopFlags : uint
	{
		Kill = 0x00000001,
		Default = 0x00000000,
	}
}
