/*
 * Codes for one, one and a half, or two serial stop bits.
 */
namespace NorbeNor.SynView
{
	public enum LvSerialPortStopBits : uint
	{
		StopBits2 = 0x50480002,
		StopBits1dot5 = 0x50480001,
		StopBits1 = 0x50480000,
	}
}
