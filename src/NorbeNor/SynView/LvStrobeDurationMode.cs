/*
 * Codes that leave strobe duration free or tie it to the frame rate.
 */
namespace NorbeNor.SynView
{
	public enum LvStrobeDurationMode : uint
	{
		Free = 0x50590001,
		FrameRateRelated = 0x50590000,
	}
}
