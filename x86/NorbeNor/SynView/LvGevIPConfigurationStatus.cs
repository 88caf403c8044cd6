/*
 * IP configuration states, None at low word 0 up to ForceIP at 4.
 */
namespace NorbeNor.SynView
{
public enum LvGevIPConfigurationStatus : uint
{
	ForceIP = 0x50520004,
	LLA = 0x50520003,
	DHCP = 0x50520002,
	PersistentIP = 0x50520001,
	None = 0x50520000,
}
}
