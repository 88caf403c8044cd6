namespace NorbeNor.SynView
{
	/// <summary>
	/// Success is 0 and Timeout is 1, even though Timeout is listed after Success.
	/// </summary>
	public enum LvSerialPortCommandStatus : uint
	{
		Overflow = 0x50490006,
		ParityError = 0x50490005,
		FrameError = 0x50490004,
		CommunicationError = 0x50490003,
		PortBusy = 0x50490002,
		Success = 0x50490000,
		Timeout = 0x50490001,
	}
}
