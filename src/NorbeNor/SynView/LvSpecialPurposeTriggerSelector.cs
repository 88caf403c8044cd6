/*
 * A single code selecting the special-purpose trigger that resets image stamps.
 */
namespace NorbeNor.SynView
{
	public enum LvSpecialPurposeTriggerSelector : uint
	{
		ImageStampsReset = 0x50170000,
	}
}
