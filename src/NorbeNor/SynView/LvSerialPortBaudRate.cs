/*
 * Codes selecting a serial baud rate from 2400 to 115200; the low word rises with the rate.
 */
namespace NorbeNor.SynView
{
	public enum LvSerialPortBaudRate : uint
	{
		Baud115200 = 0x50450007,
		Baud57600 = 0x50450006,
		Baud38400 = 0x50450005,
		Baud19200 = 0x50450004,
		Baud14400 = 0x50450003,
		Baud9600 = 0x50450002,
		Baud4800 = 0x50450001,
		Baud2400 = 0x50450000,
	}
}
