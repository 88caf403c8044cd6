/*
 * Three balance ratio channels; their codes run consecutively in declaration order.
 */
namespace NorbeNor.SynView;

public enum LvBalanceRatioSelector : uint
{
    Red = 1347354624u,
    Green = 1347354625u,
    Blue = 1347354626u
}
