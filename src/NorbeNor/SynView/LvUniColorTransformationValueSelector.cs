/*
 * Codes selecting one of nine matrix gains; GainRC has the low word R times three plus C, so
 * Gain12 is 5.
 */
namespace NorbeNor.SynView
{
	public enum LvUniColorTransformationValueSelector : uint
	{
		Gain22 = 0x50430008,
		Gain21 = 0x50430007,
		Gain20 = 0x50430006,
		Gain12 = 0x50430005,
		Gain11 = 0x50430004,
		Gain10 = 0x50430003,
		Gain02 = 0x50430002,
		Gain01 = 0x50430001,
		Gain00 = 0x50430000,
	}
}
