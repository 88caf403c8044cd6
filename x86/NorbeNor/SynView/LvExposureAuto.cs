/*
 * Auto-exposure modes Off, Once, Continuous at low words 0 to 2.
 */
namespace NorbeNor.SynView
{
public enum LvExposureAuto : uint
{
	Continuous = 0x50060002,
	Once = 0x50060001,
	Off = 0x50060000,
}
}
