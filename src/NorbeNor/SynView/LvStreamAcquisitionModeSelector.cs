/*
 * A single code selecting the default stream acquisition mode.
 */
namespace NorbeNor.SynView
{
	public enum LvStreamAcquisitionModeSelector : uint
	{
		Default = 0x503C0000,
	}
}
