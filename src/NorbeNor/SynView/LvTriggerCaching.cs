/*
 * Codes choosing whether triggers are cached or dropped.
 */
namespace NorbeNor.SynView
{
	public enum LvTriggerCaching : uint
	{
		Drop = 0x500B0001,
		Cache = 0x500B0000,
	}
}
