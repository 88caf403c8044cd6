/*
 * Feature identifiers for a stream, covering its ID and type, buffer counts and delivery settings,
 * plus an info entry.
 */
namespace NorbeNor.SynView
{
	public enum LvStreamFtr : uint
	{
		Info = 0x0F400000,
		/// <summary>
		/// The identifiers form two runs, 0x024000xx and 0x044000xx, and each counts up from zero;
		/// Info has its own upper word.
		/// </summary>
		StreamID = 0x02400000,
		LvNumStarted = 0x0440000D,
		LvNumAborted = 0x0440000C,
		LvIsGrabbing = 0x0440000B,
		LvNumAwaitDelivery = 0x0440000A,
		LvNumQueued = 0x04400009,
		LvNumAnnounced = 0x04400008,
		LvNumUnderrun = 0x04400007,
		LvNumDelivered = 0x04400006,
		LvPreallocateProcessBuffers = 0x04400005,
		LvAutoAllocateProcessBuffers = 0x04400004,
		LvAwaitDeliveryLimit = 0x04400003,
		LvPostponeQueueBuffers = 0x04400002,
		LvCalcPayloadSize = 0x04400001,
		LvStreamDisplayName = 0x04400000,
		StreamType = 0x02400004,
		StreamAnnounceBufferMinimum = 0x02400003,
		StreamAcquisitionModeSelector = 0x02400002,
		StreamAnnouncedBufferCount = 0x02400001,
	}
}
