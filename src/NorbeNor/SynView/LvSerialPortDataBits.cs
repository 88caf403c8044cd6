/*
 * Codes for seven or eight serial data bits.
 */
namespace NorbeNor.SynView
{
	public enum LvSerialPortDataBits : uint
	{
		DataBits8 = 0x50470001,
		DataBits7 = 0x50470000,
	}
}
