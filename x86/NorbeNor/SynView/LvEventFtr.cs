/*
 * Three event feature codes sharing 0x1500000, low bits 0 to 2.
 */
namespace NorbeNor.SynView
{
public enum LvEventFtr : uint
{
	NumFired = 0x1500002,
	NumInQueue = 0x1500001,
	EventType = 0x1500000,
}
}
