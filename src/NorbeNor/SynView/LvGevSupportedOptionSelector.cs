namespace NorbeNor.SynView
{
    using System;

    /// <summary>
    /// Option selector codes run from 0x502F0000 through 0x502F001A, with one member per low half
    /// and no gaps or repeats, 27 in all.
    /// </summary>
    public enum LvGevSupportedOptionSelector : uint
    {
        IPConfigurationLLA = 0x502F0000,
        IPConfigurationDHCP = 0x502F0001,
        IPConfigurationPersistentIP = 0x502F0002,
        CommandsConcatenation = 0x502F0003,
        WriteMem = 0x502F0004,
        PacketResend = 0x502F0005,
        /// <summary>
        /// PendingAck and Action (8, 9) are listed before EventData and Event (7, 6), so
        /// declaration order is not value order; when adding members, go by the hex value, not the
        /// position.
        /// </summary>
        PendingAck = 0x502F0008,
        Action = 0x502F0009,
        EventData = 0x502F0007,
        Event = 0x502F0006,
        PrimaryApplicationSwitchover = 0x502F000A,
        ExtendedStatusCodes = 0x502F000B,
        DiscoveryAckDelayWritable = 0x502F000C,
        DiscoveryAckDelay = 0x502F000D,
        TestData = 0x502F000E,
        ManifestTable = 0x502F000F,
        CCPApplicationSocket = 0x502F0010,
        LinkSpeed = 0x502F0011,
        HeartbeatDisable = 0x502F0012,
        SerialNumber = 0x502F0013,
        UserDefinedName = 0x502F0014,
        StreamChannelSourceSocket = 0x502F0015,
        StreamChannel0ExtendedChunkData = 0x502F0016,
        StreamChannel0UnconditionalStreaming = 0x502F0017,
        StreamChannel0IPReassembly = 0x502F0018,
        StreamChannel0BigAndLittleEndian = 0x502F0019,
        MessageChannelSourceSocket = 0x502F001A,
    }
}
