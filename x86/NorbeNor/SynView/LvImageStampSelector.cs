/*
 * Image stamp choices: Timestamp at low word 0, FrameID at 1.
 */
namespace NorbeNor.SynView
{
public enum LvImageStampSelector : uint
{
	FrameID = 0x501A0001,
	Timestamp = 0x501A0000,
}
}
