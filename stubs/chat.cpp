// Stand-in (see common.h): game chat. No audio runs here: chat users, their channels, mutes,
// remote consoles and message counts are kept; performance times other than the audio thread
// period, and both bandwidths, stay 0.
#include <cstring>

#include "common.h"

// Laid out field by field as the C# GameChatOptions.
struct GameChatOptions
{
    const char16_t* ConnectionTemplateName;
    int32_t OptionalPortSpecification, MaxConnections, ChatSessionPeriodOption, AudioThreadPeriodInMilliseconds,
        AudioThreadAffinityMask, AudioThreadPriority, AudioEncodingQuality, DiagnosticsTraceLevel,
        JitterBufferLowestNeededPacketCount, JitterBufferMaxPackets, JitterBufferPacketsBeforeRelaxingNeeded, Flags;
};

const int32_t kPerformanceCountersEnabled = 0x10;
const uint32_t Listener = 1, Talker = 2;
const uint32_t RestrictionNone = 0, RestrictionMuted = 4;
const int kMaxMessageTypeCount = 5, OutgoingPacket = 1, UserAddedMessage = 2, UserRemovedMessage = 3;

struct ChatUser
{
    int32_t userId;
    std::vector<uint8_t> channels;
    bool muted = false;
    float volume = 1.0f, localRenderTargetVolume = 1.0f;
    uint32_t participantType = Talker | Listener;
};

struct ChannelList
{
    std::vector<uint8_t> channels;
};

struct ChatPerformanceTime
{
    double min, max, average;
};

struct ChatPerformanceCounters
{
    ChatPerformanceTime* audioThreadPeriod;
    ChatPerformanceTime* idle;
};

static bool initialized = false;
static GameChatOptions options;
static str templateName;
static std::vector<ChatUser*> users;
static std::vector<void*> consoles;
static int stats[2 * kMaxMessageTypeCount];

static void count_outgoing(int messageType) { stats[OutgoingPacket * kMaxMessageTypeCount + messageType]++; }

static ChatUser* find_user(int32_t userId)
{
    for (ChatUser* u : users)
        if (u->userId == userId)
            return u;
    return nullptr;
}

static void clear()
{
    initialized = false;
    users.clear();
    consoles.clear();
    memset(stats, 0, sizeof(stats));
}

EXPORT void GameChatManager_InitializeGameChat(GameChatOptions* opts)
{
    options = *opts;
    templateName = text(opts->ConnectionTemplateName);
    options.ConnectionTemplateName = templateName.c_str();
    initialized = true;
}

EXPORT void GameChatManager_Shutdown() { clear(); }
EXPORT void GameChatManager_Close() { clear(); }
EXPORT BOOL GameChatManager_IsInitialized() { return initialized; }
EXPORT BOOL GameChatManager_HasMicFocus() { return initialized; }

EXPORT BOOL GameChatManager_AddLocalUsersToChatChannelAsync(uint8_t channelIndex, const int32_t* ids, int32_t numUsers,
                                                            GenericActionCallback callback, void* userData)
{
    if (!initialized || (numUsers > 0 && !ids))
        return false;
    size_t newUsers = 0;
    for (int i = 0; i < numUsers; i++)
        if (!find_user(ids[i]))
            newUsers++;
    if (users.size() + newUsers > (size_t)options.MaxConnections)
    {
        callback(E_FAIL, userData);
        return true;
    }
    for (int i = 0; i < numUsers; i++)
    {
        ChatUser* user = find_user(ids[i]);
        if (!user)
        {
            user = new ChatUser{ids[i]};
            users.push_back(user);
        }
        if (std::find(user->channels.begin(), user->channels.end(), channelIndex) == user->channels.end())
        {
            user->channels.push_back(channelIndex);
            count_outgoing(UserAddedMessage);
        }
    }
    callback(S_OK, userData);
    return true;
}

EXPORT BOOL GameChatManager_AddLocalUserToChatChannelAsync(uint8_t channelIndex, int32_t user,
                                                           GenericActionCallback callback, void* userData)
{
    return GameChatManager_AddLocalUsersToChatChannelAsync(channelIndex, &user, 1, callback, userData);
}

EXPORT BOOL GameChatManager_RemoveLocalUserFromChatChannelAsync(uint8_t channelIndex, int32_t userId,
                                                                GenericActionCallback callback, void* userData)
{
    if (!initialized)
        return false;
    ChatUser* user = find_user(userId);
    std::vector<uint8_t>::iterator channel;
    if (!user || (channel = std::find(user->channels.begin(), user->channels.end(), channelIndex)) == user->channels.end())
    {
        callback(E_NOTFOUND, userData);
        return true;
    }
    user->channels.erase(channel);
    count_outgoing(UserRemovedMessage);
    if (user->channels.empty())
        users.erase(std::find(users.begin(), users.end(), user));
    callback(S_OK, userData);
    return true;
}

EXPORT List* GameChatManager_GetChatUsers()
{
    if (!initialized)
        return nullptr;
    List* list = new List();
    list->items.assign(users.begin(), users.end());
    return list;
}
LIST_EXPORTS(ChatUserList)

EXPORT void GameChatManager_HandleNewRemoteConsole(void* uniqueRemoteConsoleIdentifier)
{
    if (initialized)
        consoles.push_back(uniqueRemoteConsoleIdentifier);
}

EXPORT BOOL GameChatManager_RemoveRemoteConsoleAsync(void* uniqueRemoteConsoleIdentifier, GenericActionCallback callback,
                                                     void* userData)
{
    if (!initialized)
        return false;
    auto console = std::find(consoles.begin(), consoles.end(), uniqueRemoteConsoleIdentifier);
    if (console == consoles.end())
    {
        callback(E_NOTFOUND, userData);
        return true;
    }
    consoles.erase(console);
    callback(S_OK, userData);
    return true;
}

EXPORT void GameChatManager_MuteUserFromAllChannels(ChatUser* user)
{
    if (user)
        user->muted = true;
}

EXPORT void GameChatManager_UnmuteUserFromAllChannels(ChatUser* user)
{
    if (user)
        user->muted = false;
}

EXPORT void GameChatManager_MuteAllUsersFromAllChannels()
{
    for (ChatUser* u : users)
        u->muted = true;
}

EXPORT void GameChatManager_UnmuteAllUsersFromAllChannels()
{
    for (ChatUser* u : users)
        u->muted = false;
}

// No reputation service is known here, so no user's reputation is bad and nobody is muted.
EXPORT BOOL GameChatManager_MuteUserIfReputationIsBadAsync(ChatUser* user, GenericActionCallback callback, void* userData)
{
    if (!initialized || !user)
        return false;
    callback(S_OK, userData);
    return true;
}

EXPORT ChatPerformanceCounters* GameChatManager_ChatPerformanceCounters()
{
    if (!initialized || !(options.Flags & kPerformanceCountersEnabled))
        return nullptr;
    double period = options.AudioThreadPeriodInMilliseconds;
    return new ChatPerformanceCounters{new ChatPerformanceTime{period, period, period}, new ChatPerformanceTime{0, 0, 0}};
}

EXPORT void GameChatManager_GetStats(int32_t* buffer) { memcpy(buffer, stats, sizeof(stats)); }

EXPORT ChatPerformanceTime* ChatPerformanceCounters_AudioThreadPeriodTime(ChatPerformanceCounters* self) { return self->audioThreadPeriod; }
EXPORT ChatPerformanceTime* ChatPerformanceCounters_AudioThreadExecutionTime(ChatPerformanceCounters* self) { return self->idle; }
EXPORT ChatPerformanceTime* ChatPerformanceCounters_CaptureExecutionTime(ChatPerformanceCounters* self) { return self->idle; }
EXPORT ChatPerformanceTime* ChatPerformanceCounters_IncomingPacketTime(ChatPerformanceCounters* self) { return self->idle; }
EXPORT ChatPerformanceTime* ChatPerformanceCounters_RenderExecutionTime(ChatPerformanceCounters* self) { return self->idle; }
EXPORT ChatPerformanceTime* ChatPerformanceCounters_SendExecutionTime(ChatPerformanceCounters* self) { return self->idle; }
EXPORT double ChatPerformanceCounters_IncomingPacketBandwidthBitsPerSecond(ChatPerformanceCounters*) { return 0; }
EXPORT double ChatPerformanceCounters_OutgoingPacketBandwidthBitsPerSecond(ChatPerformanceCounters*) { return 0; }
DISPOSE_EXPORT(ChatPerformanceCounters)

EXPORT double ChatPerformanceTime_AverageTimeInMilliseconds(ChatPerformanceTime* self) { return self->average; }
EXPORT double ChatPerformanceTime_MaxTimeInMilliseconds(ChatPerformanceTime* self) { return self->max; }
EXPORT double ChatPerformanceTime_MinTimeInMilliseconds(ChatPerformanceTime* self) { return self->min; }
DISPOSE_EXPORT(ChatPerformanceTime)

EXPORT uint32_t ChatUser_DynamicNeededPacketCount(ChatUser*) { return options.JitterBufferLowestNeededPacketCount; }
EXPORT int32_t ChatUser_IsLocal(ChatUser*) { return 1; }
EXPORT int32_t ChatUser_IsLocalUserMuted(ChatUser* self) { return self->muted; }
EXPORT int32_t ChatUser_IsMuted(ChatUser* self) { return self->muted; }
EXPORT float ChatUser_LocalRenderTargetVolume(ChatUser* self) { return self->localRenderTargetVolume; }
EXPORT void ChatUser_SetLocalRenderTargetVolume(ChatUser* self, float val) { self->localRenderTargetVolume = val; }
EXPORT uint32_t ChatUser_NumberOfPendingAudioPacketsToPlay(ChatUser*) { return 0; }
EXPORT uint32_t ChatUser_ParticipantType(ChatUser* self) { return self->participantType; }
EXPORT void ChatUser_SetParticipantType(ChatUser* self, uint32_t val) { self->participantType = val; }
EXPORT uint32_t ChatUser_RestrictionMode(ChatUser* self) { return self->muted ? RestrictionMuted : RestrictionNone; }
EXPORT uint32_t ChatUser_TalkingMode(ChatUser*) { return 0; }
EXPORT float ChatUser_Volume(ChatUser* self) { return self->volume; }
EXPORT void ChatUser_SetVolume(ChatUser* self, float val) { self->volume = val; }
EXPORT const char16_t* ChatUser_XboxUserId(ChatUser* self) { return keep(xuid(self->userId)); }
EXPORT int32_t ChatUser_UserId(ChatUser* self) { return self->userId; }
EXPORT ChannelList* ChatUser_GetAllChannels(ChatUser* self) { return new ChannelList{self->channels}; }
DISPOSE_EXPORT(ChatUser)

EXPORT uint32_t ChannelList_Length(ChannelList* self) { return (uint32_t)self->channels.size(); }
EXPORT uint8_t ChannelList_GetAt(ChannelList* self, uint32_t idx) { return idx < self->channels.size() ? self->channels[idx] : 0; }
DISPOSE_EXPORT(ChannelList)
