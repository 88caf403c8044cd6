/*
 * Codes setting the lookup table mode to direct or generated.
 */
namespace NorbeNor.SynView
{
	public enum LvUniLUTMode : uint
	{
		Generated = 0x50550001,
		Direct = 0x50550000,
	}
}
