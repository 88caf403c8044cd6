/*
 * Color codes; None sets all 32 bits, 0xFFFFFFFF.
 */
namespace NorbeNor.SynView
{
	public enum LvipColor : uint
	{
		None = 0xFFFFFFFF,
	}
}
