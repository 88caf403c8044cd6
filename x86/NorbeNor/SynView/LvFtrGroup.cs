/*
 * Feature group codes in runs: Gtl 0xB to 0xF, Local 0x15 to 0x1C, Hidden 0x5B to 0x62, each run
 * starting System, Interface, Device, Stream, Buffer.
 */
using System;
namespace NorbeNor.SynView
{
public enum LvFtrGroup : uint
{
	EventHidden = 0x62,
	RendererHidden = 0x60,
	BufferHidden = 0x5F,
	StreamHidden = 0x5E,
	DeviceHidden = 0x5D,
	InterfaceHidden = 0x5C,
	SystemHidden = 0x5B,
	BufferItemsGtl = 0x56,
	EventItemsGtl = 0x55,
	EventLocal = 0x1C,
	RendererLocal = 0x1A,
	BufferLocal = 0x19,
	StreamLocal = 0x18,
	DeviceLocal = 0x17,
	InterfaceLocal = 0x16,
	SystemLocal = 0x15,
	BufferGtl = 0xF,
	StreamGtl = 0xE,
	DeviceGtl = 0xD,
	InterfaceGtl = 0xC,
	SystemGtl = 0xB,
	DeviceRemote = 0x3,
	Event = 0x26,
	Buffer = 0x23,
}
}
