/*
 * Defines chat enums whose explicit numbers fix the integer values used with native code. The two
 * [Flags] enums are bit masks.
 */
using System;

namespace Multiplayer
{
    public enum ChatMessageType
    {
        ChatVoiceDataMessage = 0x00001,
        UserAddedMessage = 0x00002,
        UserRemovedMessage = 0x00003,
        /// <summary>
        /// InvalidMessage has no explicit value, so it follows UserRemovedMessage as 4.
        /// </summary>
        InvalidMessage
    }

    public enum ChatSessionPeriod
    {
        ChatPeriodOf20Milliseconds,
        ChatPeriodOf40Milliseconds,
        ChatPeriodOf80Milliseconds,
    }

    public enum ChatUserTalkingMode
    {
        NotTalking,
        TalkingOverHeadset,
        TalkingOverKinect,
    }

    public enum EncodingQuality
    {
        Low,
        Normal,
        High
    }

    [Flags]
    public enum ChatParticipantTypes
    {
        None = 0,
        Listener = 0x00001,
        Talker = 0x00002,
        Bystander = 0x00004
    }

    public enum ChatPacketType
    {
        IncomingPacket = 0,
        OutgoingPacket = 1,
        /// <summary>
        /// kMaxChatPacketTypes takes the next value, 2, which is the count of packet types before
        /// it.
        /// </summary>
        kMaxChatPacketTypes
    }

    /// <summary>
    /// This enum is not [Flags] and its values run from 1 to 7, so each value is a single code.
    /// NotInSameChannel (3) equals CannotListen | CannotTalk bitwise, so a bit test cannot tell
    /// them apart.
    /// </summary>
    public enum ChatRestriction
    {
        None = 0,
        CannotListen = 0x00001,
        CannotTalk = 0x00002,
        NotInSameChannel = 0x00003,
        Muted = 0x00004,
        NotAllowed = 0x00005,
        NotSignedIn = 0x00006,
        UnknownRelationship = 0x00007,
    }

    /// <summary>
    /// Each flag is a distinct bit from 0x01 to 0x40, so kUseKinectAsCaptureSource |
    /// kDebugMessagesTurnedOn is 0x21.
    /// </summary>
    [Flags]
    public enum GameChatFlags
    {
        kUseKinectAsCaptureSource = 0x00001,
        kPreEncodeCallbackEnabled = 0x00002,
        kPostDecodeCallbackEnabled = 0x00004,
        kCombineCaptureBuffersIntoSinglePacket = 0x00008,
        kPerformanceCountersEnabled = 0x00010,
        kDebugMessagesTurnedOn = 0x00020,
        kAutoMuteBadReputationUsers = 0x00040
    }
}
