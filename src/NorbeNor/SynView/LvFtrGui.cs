namespace NorbeNor.SynView
{
    /// <summary>
    /// Editor widget kinds run from 0 to 13 without gaps, and IntEdit is the default; Undefined
    /// sits apart at 255, the largest byte value.
    /// </summary>
    public enum LvFtrGui : uint
    {
        IntEdit = 0,
        IntEditHex = 1,
        IntSlider = 2,
        IntSliderLog = 3,
        FloatEdit = 4,
        FloatSlider = 5,
        FloatSliderLog = 6,
        Label = 7,
        StringEdit = 8,
        CheckBox = 9,
        ComboBox = 10,
        Button = 11,
        IpV4Address = 12,
        IpMacAddress = 13,
        Undefined = 255,
    }
}
