/*
 * Codes selecting which trigger to configure, from frame start to virtual frame active.
 */
namespace NorbeNor.SynView
{
	public enum LvTriggerSelector : uint
	{
		VirtualFrameActive = 0x50070003,
		LineStart = 0x50070002,
		FrameBurstStart = 0x50070001,
		FrameStart = 0x50070000,
	}
}
