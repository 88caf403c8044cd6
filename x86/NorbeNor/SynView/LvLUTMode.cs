/*
 * LUT modes: Direct at low word 0, BalanceWhite at 1.
 */
namespace NorbeNor.SynView
{
public enum LvLUTMode : uint
{
	BalanceWhite = 0x504E0001,
	Direct = 0x504E0000,
}
}
