/*
 * RemoteDevice and FeatureDevEvent share value 4, so they compare equal.
 */
namespace NorbeNor.SynView
{
public enum LvEventType : uint
{
	RemoteDevice = 0x4,
	FeatureDevEvent = 0x4,
	FeatureChange = 0x3,
	FeatureInvalidate = 0x2,
	NewBuffer = 0x1,
	Error = 0x0,
	Module = 0x5,
}
}
