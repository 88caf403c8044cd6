/*
 * Event-type codes start at zero, so default(LvEventType) is Error.
 */
namespace NorbeNor.SynView
{
    public enum LvEventType : uint
    {
        Error = 0x00,
        NewBuffer = 0x01,
        FeatureInvalidate = 0x02,
        FeatureChange = 0x03,
        RemoteDevice = 0x04,
        /// <summary>
        /// Shares 0x04 with RemoteDevice, so ToString may give either name.
        /// </summary>
        FeatureDevEvent = LvEventType.RemoteDevice, // 0x04.
        Module = 0x05,
    }
}
