/*
 * Codes setting when processing runs: on a buffer pointer query, on a pop from the queue, or on
 * explicit request.
 */
namespace NorbeNor.SynView
{
	public enum LvUniProcessExecution : uint
	{
		OnExplicitRequest = 0x504C0002,
		OnPopFromQueue = 0x504C0001,
		OnBufferPtrQuery = 0x504C0000,
	}
}
