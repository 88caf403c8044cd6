/*
 * Two event data selectors: Id at zero, Value at one.
 */
namespace NorbeNor.SynView
{
public enum LvEventDataInfo : uint
{
	Value = 0x1,
	Id = 0x0,
}
}
