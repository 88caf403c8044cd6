/*
 * Start flags for a stream; only Default, which is zero, is defined.
 */
namespace NorbeNor.SynView
{
	[System.Flags]
	public enum LvStreamStartFlags : uint
	{
		Default = 0x00000000,
	}
}
