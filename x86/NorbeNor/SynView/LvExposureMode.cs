/*
 * One exposure mode, Timed, at low word zero of 0x500C.
 */
namespace NorbeNor.SynView
{
public enum LvExposureMode : uint
{
	Timed = 0x500C0000,
}
}
