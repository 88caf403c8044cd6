/*
 * Two codes that set an I/O line as input or output.
 */
namespace NorbeNor.SynView
{
	public enum LvLineMode : uint
	{
		Output = 0x500F0001,
		Input = 0x500F0000,
	}
}
