/*
 * Codes selecting one of four regions; Region0 to Region3 match their low words.
 */
namespace NorbeNor.SynView
{
	public enum LvRegionSelector : uint
	{
		Region3 = 0x505B0003,
		Region2 = 0x505B0002,
		Region1 = 0x505B0001,
		Region0 = 0x505B0000,
	}
}
