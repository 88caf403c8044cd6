/*
 * Codes setting which edge fires a special-purpose trigger.
 */
namespace NorbeNor.SynView
{
	public enum LvSpecialPurposeTriggerActivation : uint
	{
		FallingEdge = 0x50190001,
		RisingEdge = 0x50190000,
	}
}
