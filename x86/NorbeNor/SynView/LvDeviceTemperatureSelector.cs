/*
 * Temperature sensor choices under 0x5003, low word counting up from Sensor.
 */
namespace NorbeNor.SynView
{
public enum LvDeviceTemperatureSelector : uint
{
	FPGA = 0x50030002,
	Mainboard = 0x50030001,
	Sensor = 0x50030000,
}
}
