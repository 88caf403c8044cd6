/*
 * Supported-option selectors filling low words 0 to 0x1A under 0x502F, with no gaps and no shared
 * values. Event and EventData, at 6 and 7, are declared last, so declaration order differs from
 * numeric order, though Enum.GetValues still returns them sorted by value.
 */
using System;
namespace NorbeNor.SynView
{
public enum LvGevSupportedOptionSelector : uint
{
	MessageChannelSourceSocket = 0x502F001A,
	StreamChannel0BigAndLittleEndian = 0x502F0019,
	StreamChannel0IPReassembly = 0x502F0018,
	StreamChannel0UnconditionalStreaming = 0x502F0017,
	StreamChannel0ExtendedChunkData = 0x502F0016,
	StreamChannelSourceSocket = 0x502F0015,
	UserDefinedName = 0x502F0014,
	SerialNumber = 0x502F0013,
	HeartbeatDisable = 0x502F0012,
	LinkSpeed = 0x502F0011,
	CCPApplicationSocket = 0x502F0010,
	ManifestTable = 0x502F000F,
	TestData = 0x502F000E,
	DiscoveryAckDelay = 0x502F000D,
	DiscoveryAckDelayWritable = 0x502F000C,
	ExtendedStatusCodes = 0x502F000B,
	PrimaryApplicationSwitchover = 0x502F000A,
	Action = 0x502F0009,
	PendingAck = 0x502F0008,
	PacketResend = 0x502F0005,
	WriteMem = 0x502F0004,
	CommandsConcatenation = 0x502F0003,
	IPConfigurationPersistentIP = 0x502F0002,
	IPConfigurationDHCP = 0x502F0001,
	IPConfigurationLLA = 0x502F0000,
	Event = 0x502F0006,
	EventData = 0x502F0007,
}
}
