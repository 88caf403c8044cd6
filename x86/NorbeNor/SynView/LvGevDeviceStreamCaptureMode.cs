/*
 * Stream capture paths: SystemDefault 0, Socket 1, FilterDriver 2 under 0x503B.
 */
namespace NorbeNor.SynView
{
public enum LvGevDeviceStreamCaptureMode : uint
{
	FilterDriver = 0x503B0002,
	SystemDefault = 0x503B0000,
	Socket = 0x503B0001,
}
}
