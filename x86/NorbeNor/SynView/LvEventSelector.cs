/*
 * Event selector codes under high word 0x5035; LvLog is low word 0, the rest count up to 6.
 */
namespace NorbeNor.SynView
{
public enum LvEventSelector : uint
{
	LvTriggerDropped = 0x50350006,
	LvSmartAppRegister = 0x50350005,
	LvSmartAppUint = 0x50350004,
	LvSmartAppInt = 0x50350003,
	LvSmartAppString = 0x50350002,
	LvSmartAppLog = 0x50350001,
	LvLog = 0x50350000,
}
}
