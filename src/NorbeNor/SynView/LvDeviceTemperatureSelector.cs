/*
 * Selects the FPGA, mainboard or sensor temperature; FPGA is listed first but has the highest
 * code.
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
