/*
 * GUI control kinds numbered 0 to 0xD, with Undefined set apart at 0xFF.
 */
namespace NorbeNor.SynView
{
public enum LvFtrGui : uint
{
	Undefined = 0xFF,
	IpMacAddress = 0xD,
	IpV4Address = 0xC,
	Button = 0xB,
	ComboBox = 0xA,
	CheckBox = 0x9,
	StringEdit = 0x8,
	Label = 0x7,
	FloatSliderLog = 0x6,
	FloatSlider = 0x5,
	FloatEdit = 0x4,
	IntSliderLog = 0x3,
	IntSlider = 0x2,
	IntEditHex = 0x1,
	IntEdit = 0x0,
}
}
