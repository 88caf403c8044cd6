/*
 * Plain codes from 0 to 4 naming buffer queue moves and discards.
 */
namespace NorbeNor.SynView
{
	public enum LvQueueOperation : uint
	{
		AllDiscard = 0x00000004,
		UnqueuedToInput = 0x00000003,
		AllToInput = 0x00000002,
		OutputDiscard = 0x00000001,
		InputToOutput = 0x00000000,
	}
}
