/*
 * Codes for trigger activation, on an edge or on a level.
 */
namespace NorbeNor.SynView
{
	public enum LvTriggerActivation : uint
	{
		LevelLow = 0x500A0004,
		LevelHigh = 0x500A0003,
		AnyEdge = 0x500A0002,
		FallingEdge = 0x500A0001,
		RisingEdge = 0x500A0000,
	}
}
