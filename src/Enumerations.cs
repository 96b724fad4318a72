/*
 * Declares the enumerations shared by the multiplayer code. They cover session joining,
 * membership, visibility and write modes, quality-of-service metrics and results, secure device
 * and socket usage, tunnel states, party errors, thread priorities and audio processor masks.
 * Several types are bit masks whose members combine with bitwise OR. The others number their
 * members in sequence, so each value names a single case.
 */
namespace Multiplayer
{
    using System;

    #region Enumerations

    [Flags]
    public enum MultiplayerMetrics
    {
        Unknown = 0,
        BandwidthUp = 1,
        BandwidthDown = 2,
        /// <summary>
        /// Bandwidth is the union of both directions, 1 | 2 = 3, so (value &amp; Bandwidth) != 0
        /// matches either direction.
        /// </summary>
        Bandwidth = BandwidthUp | BandwidthDown,
        Latency = 4
    }

    public enum MultiplayerSessionJoinRestriction
    {
        Unknown = 0,
        None = 1,
        /// <summary>
        /// Members without a value continue from the one before, so Local is 2 and Followed is 3.
        /// </summary>
        Local,
        Followed
    }

    public enum MultiplayerSessionMemberStatus
    {
        Reserved = 0,
        Inactive,
        Ready,
        Active
    }

    [Flags]
    public enum MultiplayerSessionRequirement
    {
        /// <summary>
        /// Implicit numbering makes Optional 1 and None 2, while Required is the zero value that a
        /// default-initialized field holds.
        /// </summary>
        Required = 0,
        Optional,
        None
    }

    public enum MultiplayerSessionRestriction
    {
        Unknown = 0,
        None = 1,
        Local,
        Followed
    }

    public enum MultiplayerSessionStatus
    {
        Unknown = 0,
        Active = 1,
        Inactive,
        Pending,
        Reserved
    }

    public enum MultiplayerSessionVisibility
    {
        Unknown = 0,
        Any,
        Private,
        Visible,
        Full,
        Open
    }

    public enum MultiplayerSessionWriteMode
    {
        CreateNew = 0,
        UpdateOrCreateNew,
        UpdateExisting,
        SynchronizedUpdate
    }

    public enum NetworkAddressTranslationSetting
    {
        Unknown = 0,
        Open,
        Moderate,
        Strict
    }

    /// <summary>
    /// The uint backing type lets codes above int.MaxValue be stored as they are; members are
    /// listed by name, not in numeric order.
    /// </summary>
    public enum PartyErrorStatus : uint
    {
        BadToken = 0x87CC0002,
        EmptyParty = 0x87CC0007,
        InternalError = 0x87CC0001,
        InvalidSecureDeviceAddress = 0x87CC0005,
        PartyActionRestricted = 0x87CC0008,
        PartyAlreadyInTitle = 0x87CC0009,
        PartyJoinFailure = 0x87CC000B,
        QualityOfSerivceFailed = 0x87CC000A
    }

    [Flags]
    public enum PartyFlags
    {
        /// <summary>
        /// Its only member is zero, so it stands for no flags set.
        /// </summary>
        PartyViewDefault = 0x00000000
    }

    public enum PreserveSessionMode
    {
        /// <summary>
        /// Unknown is listed last but is zero, the default; Never takes 2 because it follows Always
        /// = 1.
        /// </summary>
        Always = 1,
        Never,
        Unknown = 0
    }

    public enum QualityOfServiceMeasurementStatus
    {
        Unknown = 0,
        Success = 1,
        PartialResults,
        HostUnreachable,
        MeasurementTimedOut,
        SecureConnectionAttemptTimedOut,
        SecureConnectionAttemptError
    }

    [Flags]
    public enum QualityOfServiceMetric
    {
        /// <summary>
        /// Metrics are numbered 1 to 10 in sequence rather than as separate bits, so each value
        /// names one metric.
        /// </summary>
        Invalid              = 0x00000000,
        PrivatePayload       = 0x00000001,
        LatencyAverage       = 0x00000002,
        LatencyMaximum       = 0x00000003,
        LatencyMinimum       = 0x00000004,
        BandwidthUp          = 0x00000005,
        BandwidthUpMaximum   = 0x00000006,
        BandwidthUpMinimum   = 0x00000007,
        BandwidthDown        = 0x00000008,
        BandwidthDownMaximum = 0x00000009,
        BandwidthDownMinimum = 0x0000000A,
    }

    [Flags]
    public enum SecureDeviceAssociationUsage
    {
        Default               = 0x00000000,
        InitiateFromMicrosoftConsole = 0x00000001,
        InitiateFromXboxLiveCompute  = 0x00000002,
        InitiateFromOtherDevice      = 0x00000004,
        /// <summary>
        /// Initiate bits sit in the low byte and accept bits in the second byte, so one mask can
        /// carry both roles.
        /// </summary>
        AcceptOnMicrosoftConsole     = 0x00000100,
        AcceptOnXboxLiveCompute      = 0x00000200,
        AcceptOnOtherDevice          = 0x00000400
    }

    [Flags]
    public enum SecureDeviceSocketUsage
    {
        /// <summary>
        /// Direction bits are in the low byte, send kinds in the second and receive kinds in the
        /// third; for example Initiate | SendGameData | ReceiveGameData = 0x00020201.
        /// </summary>
        Initiate     = 0x00000001,
        Accept       = 0x00000002,
        SendChat     = 0x00000100,
        SendGameData = 0x00000200,
        SendDebug    = 0x00000400,
        ReceiveChat     = 0x00010000,
        ReceiveGameData = 0x00020000,
        ReceiveDebug    = 0x00040000,
    }

    public enum SecureIpProtocol
    {
        /// <summary>
        /// Udp starts at 1, so 0 is not a named protocol and Tcp is 2.
        /// </summary>
        Udp = 1,
        Tcp
    }

    public enum SecureTunnelState
    {
        /// <summary>
        /// States are numbered 0 to 6 in the order listed, with Invalid as the default.
        /// </summary>
        Invalid = 0,
        CreatingOutbound,
        CreatingInbound,
        Ready,
        DestroyingLocal,
        DestroyingRemote,
        Destroyed
    }

    public enum SessionJoinability
    {
        InviteOnly = 0,
        JoinableByFriends
    }

    public enum SocialGroupType
    {
        None = 0,
        People,
        Favorites
    }

    public enum SuppressGameSessionReadyToastMode
    {
        WhenTitleIsInFocus = 0,
        Always = 1
    }

    [Flags]
    internal enum ThreadPriorities
    {
        THREAD_BASE_PRIORITY_LOWRT = 15,
        THREAD_BASE_PRIORITY_MAX = 2,
        THREAD_BASE_PRIORITY_MIN = -2,
        THREAD_BASE_PRIORITY_IDLE = -15,
        /// <summary>
        /// Derived members resolve to LOWEST -2, BELOW_NORMAL -1, NORMAL 0, ABOVE_NORMAL 1, HIGHEST
        /// 2 and TIME_CRITICAL 15.
        /// </summary>
        THREAD_PRIORITY_LOWEST = THREAD_BASE_PRIORITY_MIN,
        THREAD_PRIORITY_BELOW_NORMAL = THREAD_PRIORITY_LOWEST + 1,
        THREAD_PRIORITY_NORMAL = 0,
        THREAD_PRIORITY_HIGHEST = THREAD_BASE_PRIORITY_MAX,
        THREAD_PRIORITY_ABOVE_NORMAL = THREAD_PRIORITY_HIGHEST - 1,
        THREAD_PRIORITY_TIME_CRITICAL = THREAD_BASE_PRIORITY_LOWRT,
    }

    public enum TicketStatus
    {
        Unknown = 0,
        Expired,
        Searching,
        Found,
        Canceled
    }

    [Flags]
    internal enum XAudioProcessor
    {
        /// <summary>
        /// Each member is a single bit, so a set of processors is their OR; for example Processor1
        /// | Processor3 = 0x5.
        /// </summary>
        Processor1  = 0x00000001,
        Processor2  = 0x00000002,
        Processor3  = 0x00000004,
        Processor4  = 0x00000008,
        Processor5  = 0x00000010,
        Processor6  = 0x00000020,
        Processor7  = 0x00000040,
        Processor8  = 0x00000080,
        Processor9  = 0x00000100,
        Processor10 = 0x00000200,
        Processor11 = 0x00000400,
        Processor12 = 0x00000800,
        Processor13 = 0x00001000,
        Processor14 = 0x00002000,
        Processor15 = 0x00004000,
        Processor16 = 0x00008000,
        Processor17 = 0x00010000,
        Processor18 = 0x00020000,
        Processor19 = 0x00040000,
        Processor20 = 0x00080000,
        Processor21 = 0x00100000,
        Processor22 = 0x00200000,
        Processor23 = 0x00400000,
        Processor24 = 0x00800000,
        Processor25 = 0x01000000,
        Processor26 = 0x02000000,
        Processor27 = 0x04000000,
        Processor28 = 0x08000000,
        Processor29 = 0x10000000,
        Processor30 = 0x20000000,
        Processor31 = 0x40000000,
        /// <summary>
        /// The default alias has the same bit as Processor5, 0x10, and compares equal to it.
        /// </summary>
        XAUDIO2_DEFAULT_PROCESSOR = Processor5
    }

    #endregion
}
