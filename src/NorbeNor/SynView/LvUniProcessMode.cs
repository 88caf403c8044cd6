/*
 * Codes choosing hardware, software, automatic or no processing; Off takes low word 3.
 */
namespace NorbeNor.SynView
{
	public enum LvUniProcessMode : uint
	{
		Auto = 0x503E0002,
		SwOnly = 0x503E0001,
		HwOnly = 0x503E0000,
		Off = 0x503E0003,
	}
}
