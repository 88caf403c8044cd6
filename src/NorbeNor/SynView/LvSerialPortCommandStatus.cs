namespace NorbeNor.SynView
{
	/// <summary>
	/// Success is 0x50490000 and Timeout 0x50490001; the error codes above them count down.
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
