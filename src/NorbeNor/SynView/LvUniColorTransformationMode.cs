/*
 * Codes setting the color transformation mode to direct or generated.
 */
namespace NorbeNor.SynView
{
	public enum LvUniColorTransformationMode : uint
	{
		Generated = 0x50570001,
		Direct = 0x50570000,
	}
}
