/*
 * Two uint codes marking lens control calibration as valid or invalid.
 */
namespace NorbeNor.SynView
{
	public enum LvLensControlCalibrationStatus : uint
	{
		Valid = 0x504D0001,
		Invalid = 0x504D0000,
	}
}
