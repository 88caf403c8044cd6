/*
 * Feature groups whose units digit marks the level (1 system, 2 interface, 3 device, 4 stream, 5
 * buffer, 6 renderer, 8 event) and whose tens digit marks the kind: 1 Gtl, 2 Local, 3 plain, 9
 * Hidden.
 */
namespace NorbeNor.SynView
{
    using System;

    public enum LvFtrGroup : uint
    {
        SystemGtl = 11,
        InterfaceGtl = 12,
        DeviceGtl = 13,
        StreamGtl = 14,
        BufferGtl = 15,

        DeviceRemote = 3,

        BufferHidden = 95,
        StreamHidden = 94,
        DeviceHidden = 93,
        InterfaceHidden = 92,
        SystemHidden = 91,

        BufferLocal = 25,
        StreamLocal = 24,
        DeviceLocal = 23,
        InterfaceLocal = 22,
        SystemLocal = 21,

        /// <summary>
        /// The two items groups, at 85 and 86, do not follow that digit pattern.
        /// </summary>
        BufferItemsGtl = 86,
        EventItemsGtl = 85,

        Buffer = 35,

        EventHidden = 98,
        RendererHidden = 96,

        Event = 38,
        EventLocal = 28,

        RendererLocal = 26,
    }
}
