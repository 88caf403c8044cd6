/*
 * Gain channel choices: All at low word 0, AnalogAll 1, DigitalAll 2.
 */
namespace NorbeNor.SynView
{
public enum LvGainSelector : uint
{
	All = 0x501C0000,
	DigitalAll = 0x501C0002,
	AnalogAll = 0x501C0001,
}
}
