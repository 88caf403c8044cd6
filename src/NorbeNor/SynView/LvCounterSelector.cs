/*
 * Four counter selectors with consecutive codes, Counter1 lowest.
 */
namespace NorbeNor.SynView;

public enum LvCounterSelector : uint
{
    Counter1 = 1343356928u,
    Counter2 = 1343356929u,
    Counter3 = 1343356930u,
    Counter4 = 1343356931u
}
