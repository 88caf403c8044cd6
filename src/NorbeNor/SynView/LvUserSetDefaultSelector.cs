/*
 * The same six values as LvUserSetDefault, including None at 5.
 */
namespace NorbeNor.SynView
{
	public enum LvUserSetDefaultSelector : uint
	{
		None = 0x50310005,
		Default = 0x50310000,
		UserSet4 = 0x50310004,
		UserSet3 = 0x50310003,
		UserSet2 = 0x50310002,
		UserSet1 = 0x50310001,
	}
}
