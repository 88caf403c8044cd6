/*
 * Codes for serial parity: none, odd or even.
 */
namespace NorbeNor.SynView
{
	public enum LvSerialPortParity : uint
	{
		None = 0x50460000,
		Even = 0x50460002,
		Odd = 0x50460001,
	}
}
