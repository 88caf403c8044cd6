/*
 * Visibility levels from Beginner at 0 to Invisible at 3, one step each.
 */
namespace NorbeNor.SynView
{
public enum LvFtrVisibility : uint
{
	Invisible = 0x3,
	Guru = 0x2,
	Expert = 0x1,
	Beginner = 0x0,
}
}
