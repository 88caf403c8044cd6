/*
 * Codes choosing between dropping a strobe and delaying a frame.
 */
namespace NorbeNor.SynView
{
	public enum LvStrobeDropMode : uint
	{
		DelayFrame = 0x505A0001,
		DropStrobe = 0x505A0000,
	}
}
