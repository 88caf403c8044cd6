/*
 * Auto-gain modes Off, Once, Continuous at low words 0, 1, 2.
 */
namespace NorbeNor.SynView
{
public enum LvGainAuto : uint
{
	Continuous = 0x501D0002,
	Once = 0x501D0001,
	Off = 0x501D0000,
}
}
