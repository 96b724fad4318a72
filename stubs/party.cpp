// Stand-in (see common.h): this console's party, its game and match sessions, party chat and the
// party settings. There is one party: made, with a new id, when the first local user is added,
// and gone when its last member leaves. Every member plays on this console, so all are local and
// form one device group. Reserved members are the Xbox user ids invited and not yet joined.
#include "common.h"

// PartyErrorStatus values.
const uint32_t EmptyParty = 0x87CC0007, PartyActionRestricted = 0x87CC0008, PartyJoinFailure = 0x87CC000B;
const uint32_t MatchStatusFound = 1;
const char16_t* const kThisConsole = u"this-console";

struct PartyMember
{
    int32_t userId;
    str xboxUserId;
    uint64_t joinTime;
    str device;
};

struct Party
{
    str id;
    std::vector<PartyMember> members;
    std::vector<str> reserved;
    SessionRef* gameSession = nullptr;
    SessionRef* matchSession = nullptr;
};

struct PartyView
{
    Party party;
    int32_t joinability;
};

struct DeviceGroup
{
    List* members;
};

struct RosterChangedEventArgs
{
    List *added, *removed, *addedReserved, *removedReserved;
    PartyView* view;
};

struct StateChangedEventArgs
{
    PartyView* view;
};

struct GamePlayer
{
    str xboxUserId;
    uint64_t partyJoinTime, lastInvitedTime;
};

struct GamePlayersChangedEventArgs
{
    List *players, *groups;
    SessionRef* gameSession;
};

struct GameSessionReadyEventArgs
{
    SessionRef* gameSession;
};

struct MatchStatusChangedEventArgs
{
    SessionRef* matchSession;
    uint32_t status;
};

struct UserPartyAssociation
{
    str partyId;
    std::vector<str> queried;
};

template <typename Callback>
struct Registrations
{
    std::vector<std::pair<Callback, void*>> entries;

    void add(Callback callback, void* userData) { entries.push_back({callback, userData}); }

    void remove(Callback callback)
    {
        for (auto e = entries.begin(); e != entries.end();)
            e = e->first == callback ? entries.erase(e) : e + 1;
    }
};

static Party* party = nullptr;
static int partyCount = 0;
static int32_t joinability = 0;
static bool chatSuppressed = false, suppressToast = false;
static int32_t suppressToastMode = 0;
static Registrations<ObjectResultCallback> rosterChanged, stateChanged, gamePlayersChanged, gameSessionReady,
    matchStatusChanged, chatViewChanged;
static Registrations<GenericBoolCallback> chatActiveChanged, chatSuppressedChanged;

static void fire(Registrations<ObjectResultCallback>& r, void* args)
{
    auto entries = r.entries;
    for (auto& e : entries)
        e.first(S_OK, args, e.second);
}

static void fire(Registrations<GenericBoolCallback>& r, bool value)
{
    auto entries = r.entries;
    for (auto& e : entries)
        e.first(value, e.second);
}

static PartyView* view() { return party ? new PartyView{*party, joinability} : nullptr; }
static bool chat_active() { return party && !chatSuppressed; }

static PartyMember* member(int32_t userId)
{
    for (PartyMember& m : party->members)
        if (m.userId == userId)
            return &m;
    return nullptr;
}

// Whether the Xbox user id is a member of the party or holds a reserved place in it.
static bool in_party(const str& id)
{
    for (PartyMember& m : party->members)
        if (m.xboxUserId == id)
            return true;
    return std::find(party->reserved.begin(), party->reserved.end(), id) != party->reserved.end();
}

static bool take_reserved(const str& id)
{
    auto r = std::find(party->reserved.begin(), party->reserved.end(), id);
    if (r == party->reserved.end())
        return false;
    party->reserved.erase(r);
    return true;
}

static List* chat_view()
{
    List* members = new List();
    for (size_t i = 0; party && i < party->members.size(); i++)
        members->items.push_back(new PartyMember(party->members[i]));
    return members;
}

static void roster_changed(const std::vector<str>& added, const std::vector<str>& removed,
                           const std::vector<str>& addedReserved, const std::vector<str>& removedReserved,
                           bool chatWasActive)
{
    fire(rosterChanged, new RosterChangedEventArgs{strings(added), strings(removed), strings(addedReserved),
                                                   strings(removedReserved), view()});
    fire(chatViewChanged, chat_view());
    if (chat_active() != chatWasActive)
        fire(chatActiveChanged, chat_active());
}

static List* game_players()
{
    List* players = new List();
    for (size_t i = 0; party && party->gameSession && i < party->members.size(); i++)
        players->items.push_back(new GamePlayer{party->members[i].xboxUserId, party->members[i].joinTime, 0});
    return players;
}

// Every member plays on this console, so the players form one group, or none.
static List* game_player_groups()
{
    List* groups = new List();
    List* players = game_players();
    if (!players->items.empty())
        groups->items.push_back(new DeviceGroup{players});
    return groups;
}

static void game_players_changed()
{
    fire(gamePlayersChanged, new GamePlayersChangedEventArgs{game_players(), game_player_groups(), copy_ref(party->gameSession)});
}

static BOOL finish(GenericActionCallback callback, void* userData, uint32_t result)
{
    callback(result, userData);
    return true;
}

EXPORT BOOL Party_AddLocalUsersAsync(int32_t, const int32_t* localUsersToAdd, int32_t numLocalUsersToAdd,
                                     GenericActionCallback callback, void* userData)
{
    if (!localUsersToAdd || numLocalUsersToAdd <= 0)
        return false;
    bool chatWasActive = chat_active();
    if (!party)
    {
        party = new Party();
        party->id = widen("party-" + std::to_string(++partyCount));
    }
    std::vector<str> added, removedReserved;
    for (int i = 0; i < numLocalUsersToAdd; i++)
    {
        if (member(localUsersToAdd[i]))
            continue;
        party->members.push_back(PartyMember{localUsersToAdd[i], xuid(localUsersToAdd[i]), now_filetime(), kThisConsole});
        added.push_back(xuid(localUsersToAdd[i]));
        if (take_reserved(added.back()))
            removedReserved.push_back(added.back());
    }
    roster_changed(added, {}, {}, removedReserved, chatWasActive);
    return finish(callback, userData, S_OK);
}

EXPORT BOOL Party_RemoveLocalUsersAsync(const int32_t* userIdsToRemove, uint32_t numUsersToRemove,
                                        GenericActionCallback callback, void* userData)
{
    if (!userIdsToRemove || numUsersToRemove == 0)
        return false;
    for (uint32_t i = 0; i < numUsersToRemove; i++)
        if (!party || !member(userIdsToRemove[i]))
            return finish(callback, userData, E_NOTFOUND);
    bool chatWasActive = chat_active();
    std::vector<str> removed;
    for (uint32_t i = 0; i < numUsersToRemove; i++)
    {
        PartyMember* m = member(userIdsToRemove[i]);
        if (!m)
            continue;  // named twice: removed already
        removed.push_back(m->xboxUserId);
        party->members.erase(party->members.begin() + (m - party->members.data()));
    }
    if (party->members.empty())
        party = nullptr;
    roster_changed({}, removed, {}, {}, chatWasActive);
    return finish(callback, userData, S_OK);
}

EXPORT BOOL Party_InviteToPartyAsync(int32_t, const char16_t** usersToInvite, uint32_t numUsersToInvite,
                                     GenericActionCallback callback, void* userData)
{
    if (!usersToInvite || numUsersToInvite == 0)
        return false;
    if (!party)
        return finish(callback, userData, EmptyParty);
    std::vector<str> addedReserved;
    for (uint32_t i = 0; i < numUsersToInvite; i++)
    {
        str id = text(usersToInvite[i]);
        if (in_party(id))
            continue;
        party->reserved.push_back(id);
        addedReserved.push_back(id);
    }
    roster_changed({}, {}, addedReserved, {}, chat_active());
    return finish(callback, userData, S_OK);
}

EXPORT BOOL Party_JoinPartyByIdAsync(int32_t actingUser, const char16_t* partyId, GenericActionCallback callback,
                                     void* userData)
{
    if (!partyId)
        return false;
    if (!party || party->id != partyId)
        return finish(callback, userData, PartyJoinFailure);
    if (!member(actingUser))
    {
        party->members.push_back(PartyMember{actingUser, xuid(actingUser), now_filetime(), kThisConsole});
        std::vector<str> removedReserved;
        if (take_reserved(xuid(actingUser)))
            removedReserved.push_back(xuid(actingUser));
        roster_changed({xuid(actingUser)}, {}, {}, removedReserved, chat_active());
    }
    return finish(callback, userData, S_OK);
}

static BOOL give_view(ObjectResultCallback callback, void* userData)
{
    if (!party)
        callback(EmptyParty, nullptr, userData);
    else
        callback(S_OK, view(), userData);
    return true;
}

EXPORT BOOL Party_GetPartyViewAsync(ObjectResultCallback callback, void* userData) { return give_view(callback, userData); }
EXPORT BOOL Party_GetPartyViewAsyncEx(int32_t, ObjectResultCallback callback, void* userData) { return give_view(callback, userData); }

EXPORT BOOL Party_GetPartyViewByPartyIdAsync(int32_t, const char16_t* partyId, ObjectResultCallback callback, void* userData)
{
    if (!partyId)
        return false;
    if (party && party->id != partyId)
    {
        callback(E_NOTFOUND, nullptr, userData);
        return true;
    }
    return give_view(callback, userData);
}

EXPORT const char16_t* Party_GetPartyId() { return party ? keep(party->id) : nullptr; }
EXPORT int32_t Party_GetJoinability() { return joinability; }

EXPORT void Party_SetJoinability(int32_t val)
{
    joinability = val;
    fire(stateChanged, new StateChangedEventArgs{view()});
}

// Makes reference the party's game or match session for a member; with a comparand, only while
// the current one has the comparand's names.
static BOOL register_session(int32_t actingUser, SessionRef* reference, SessionRef* comparand, bool compare, bool game,
                             GenericActionCallback callback, void* userData)
{
    if (!reference || (compare && !comparand))
        return false;
    if (!party)
        return finish(callback, userData, EmptyParty);
    if (!member(actingUser))
        return finish(callback, userData, PartyActionRestricted);
    SessionRef*& current = game ? party->gameSession : party->matchSession;
    if (compare && !same_ref(current, comparand))
        return finish(callback, userData, E_FAIL);
    current = copy_ref(reference);
    fire(stateChanged, new StateChangedEventArgs{view()});
    if (game)
    {
        fire(gameSessionReady, new GameSessionReadyEventArgs{copy_ref(current)});
        game_players_changed();
    }
    else
        fire(matchStatusChanged, new MatchStatusChangedEventArgs{copy_ref(current), MatchStatusFound});
    return finish(callback, userData, S_OK);
}

EXPORT BOOL Party_RegisterGameSessionAsync(int32_t actingUser, SessionRef* sessionReference,
                                           GenericActionCallback callback, void* userData)
{
    return register_session(actingUser, sessionReference, nullptr, false, true, callback, userData);
}

EXPORT BOOL Party_RegisterGameSessionCompareAsync(int32_t actingUser, SessionRef* sessionReference, SessionRef* comparand,
                                                  GenericActionCallback callback, void* userData)
{
    return register_session(actingUser, sessionReference, comparand, true, true, callback, userData);
}

EXPORT BOOL Party_RegisterMatchSessionAsync(int32_t actingUser, SessionRef* sessionReference,
                                            GenericActionCallback callback, void* userData)
{
    return register_session(actingUser, sessionReference, nullptr, false, false, callback, userData);
}

EXPORT BOOL Party_RegisterMatchSessionCompareAsync(int32_t actingUser, SessionRef* sessionReference, SessionRef* comparand,
                                                   GenericActionCallback callback, void* userData)
{
    return register_session(actingUser, sessionReference, comparand, true, false, callback, userData);
}

EXPORT BOOL Party_DisassociateGameSessionAsync(int32_t, SessionRef* sessionReferenceToDisassociate,
                                               GenericActionCallback callback, void* userData)
{
    if (!sessionReferenceToDisassociate)
        return false;
    if (!party || !same_ref(party->gameSession, sessionReferenceToDisassociate))
        return finish(callback, userData, E_NOTFOUND);
    party->gameSession = nullptr;
    fire(stateChanged, new StateChangedEventArgs{view()});
    return finish(callback, userData, S_OK);
}

static BOOL pull_players(SessionRef* sessionReference, GenericActionCallback callback, void* userData)
{
    if (!sessionReference)
        return false;
    if (!party || !same_ref(party->gameSession, sessionReference))
        return finish(callback, userData, E_NOTFOUND);
    game_players_changed();
    return finish(callback, userData, S_OK);
}

EXPORT BOOL Party_PullReservedPlayersAsync(int32_t, SessionRef* sessionReference, GenericActionCallback callback, void* userData)
{
    return pull_players(sessionReference, callback, userData);
}

EXPORT BOOL Party_PullInactivePlayersAsync(int32_t, SessionRef* sessionReference, GenericActionCallback callback, void* userData)
{
    return pull_players(sessionReference, callback, userData);
}

EXPORT BOOL Party_GetAvailableGamePlayersAsync(int32_t, ObjectResultCallback callback, void* userData)
{
    callback(S_OK, game_players(), userData);
    return true;
}

EXPORT BOOL Party_GetAvailableGamePlayersGroupedByDeviceAsync(int32_t, ObjectResultCallback callback, void* userData)
{
    callback(S_OK, game_player_groups(), userData);
    return true;
}

EXPORT BOOL Party_SwitchPartyTitleAsync(int32_t, GenericActionCallback callback, void* userData)
{
    return finish(callback, userData, party ? S_OK : EmptyParty);
}

EXPORT BOOL Party_GetUserPartyAssociationsAsync(int32_t, const char16_t** targetXboxUserIds, uint32_t numTargetXboxUserIds,
                                                ObjectResultCallback callback, void* userData)
{
    if (!targetXboxUserIds || numTargetXboxUserIds == 0)
        return false;
    List* associations = new List();
    std::vector<str> queried;
    for (uint32_t i = 0; party && i < numTargetXboxUserIds; i++)
    {
        str id = text(targetXboxUserIds[i]);
        if (in_party(id))
            queried.push_back(id);
    }
    if (!queried.empty())
        associations->items.push_back(new UserPartyAssociation{party->id, queried});
    callback(S_OK, associations, userData);
    return true;
}

EXPORT void Party_RegisterForPartyRosterChanged(ObjectResultCallback callback, void* userData) { rosterChanged.add(callback, userData); }
EXPORT void Party_UnRegisterForPartyRosterChanged(ObjectResultCallback callback) { rosterChanged.remove(callback); }
EXPORT void Party_RegisterForPartyStateChanged(ObjectResultCallback callback, void* userData) { stateChanged.add(callback, userData); }
EXPORT void Party_UnRegisterForPartyStateChanged(ObjectResultCallback callback) { stateChanged.remove(callback); }
EXPORT void Party_RegisterForGamePlayersChanged(ObjectResultCallback callback, void* userData) { gamePlayersChanged.add(callback, userData); }
EXPORT void Party_UnRegisterForGamePlayersChanged(ObjectResultCallback callback) { gamePlayersChanged.remove(callback); }
EXPORT void Party_RegisterForGameSessionReady(ObjectResultCallback callback, void* userData) { gameSessionReady.add(callback, userData); }
EXPORT void Party_UnRegisterForGameSessionReady(ObjectResultCallback callback) { gameSessionReady.remove(callback); }
EXPORT void Party_RegisterForMatchStatusChanged(ObjectResultCallback callback, void* userData) { matchStatusChanged.add(callback, userData); }
EXPORT void Party_UnRegisterForMatchStatusChanged(ObjectResultCallback callback) { matchStatusChanged.remove(callback); }

static List* members(const Party& p)
{
    List* list = new List();
    for (const PartyMember& m : p.members)
        list->items.push_back(new PartyMember(m));
    return list;
}

EXPORT SessionRef* PartyView_GameSession(PartyView* self) { return copy_ref(self->party.gameSession); }
EXPORT SessionRef* PartyView_MatchSession(PartyView* self) { return copy_ref(self->party.matchSession); }
EXPORT int32_t PartyView_IsPartyInAnotherTitle(PartyView*) { return 0; }
EXPORT uint32_t PartyView_Joinability(PartyView* self) { return self->joinability; }
EXPORT List* PartyView_Members(PartyView* self) { return members(self->party); }
LIST_EXPORTS(PartyView_Members)
EXPORT List* PartyView_MembersGroupedByDevice(PartyView* self)
{
    List* groups = new List();
    if (!self->party.members.empty())
        groups->items.push_back(new DeviceGroup{members(self->party)});
    return groups;
}
LIST_EXPORTS(PartyView_MembersGroupedByDevice)
EXPORT List* PartyView_ReservedMembers(PartyView* self) { return strings(self->party.reserved); }
LIST_EXPORTS(PartyView_ReservedMembers)
DISPOSE_EXPORT(PartyView)

EXPORT int32_t PartyMember_IsLocal(PartyMember* self) { return self->device == kThisConsole; }
EXPORT uint64_t PartyMember_JoinTime(PartyMember* self) { return self->joinTime; }
EXPORT const char16_t* PartyMember_XboxUserId(PartyMember* self) { return keep(self->xboxUserId); }
DISPOSE_EXPORT(PartyMember)

EXPORT List* PartyMemberDeviceGroup_Members(DeviceGroup* self) { return self->members; }
LIST_EXPORTS(PartyMemberDeviceGroup_Members)
DISPOSE_EXPORT(PartyMemberDeviceGroup)

EXPORT List* PartyRosterChangedEventArgs_AddedMembers(RosterChangedEventArgs* self) { return self->added; }
LIST_EXPORTS(PartyRosterChangedEventArgs_AddedMembers)
EXPORT List* PartyRosterChangedEventArgs_RemovedMembers(RosterChangedEventArgs* self) { return self->removed; }
LIST_EXPORTS(PartyRosterChangedEventArgs_RemovedMembers)
EXPORT List* PartyRosterChangedEventArgs_AddedReservedMembers(RosterChangedEventArgs* self) { return self->addedReserved; }
LIST_EXPORTS(PartyRosterChangedEventArgs_AddedReservedMembers)
EXPORT List* PartyRosterChangedEventArgs_RemovedReservedMembers(RosterChangedEventArgs* self) { return self->removedReserved; }
LIST_EXPORTS(PartyRosterChangedEventArgs_RemovedReservedMembers)
EXPORT PartyView* PartyRosterChangedEventArgs_PartyView(RosterChangedEventArgs* self) { return self->view; }
DISPOSE_EXPORT(PartyRosterChangedEventArgs)

EXPORT PartyView* PartyStateChangedEventArgs_PartyView(StateChangedEventArgs* self) { return self->view; }
DISPOSE_EXPORT(PartyStateChangedEventArgs)

EXPORT List* GamePlayersChangedEventArgs_AvailablePlayers(GamePlayersChangedEventArgs* self) { return self->players; }
LIST_EXPORTS(GamePlayersChangedEventArgs_AvailablePlayers)
EXPORT List* GamePlayersChangedEventArgs_AvailablePlayersGroupedByDevice(GamePlayersChangedEventArgs* self) { return self->groups; }
LIST_EXPORTS(GamePlayersChangedEventArgs_AvailablePlayersGroupedByDevice)
EXPORT SessionRef* GamePlayersChangedEventArgs_GameSession(GamePlayersChangedEventArgs* self) { return copy_ref(self->gameSession); }
DISPOSE_EXPORT(GamePlayersChangedEventArgs)

EXPORT List* GamePlayerDeviceGroup_Players(DeviceGroup* self) { return self->members; }
LIST_EXPORTS(GamePlayerDeviceGroup_Players)
DISPOSE_EXPORT(GamePlayerDeviceGroup)

EXPORT uint64_t GamePlayer_LastInvitedTime(GamePlayer* self) { return self->lastInvitedTime; }
EXPORT uint64_t GamePlayer_PartyJoinTime(GamePlayer* self) { return self->partyJoinTime; }
EXPORT const char16_t* GamePlayer_XboxUserId(GamePlayer* self) { return keep(self->xboxUserId); }
DISPOSE_EXPORT(GamePlayer)

EXPORT SessionRef* GameSessionReadyEventArgs_GameSession(GameSessionReadyEventArgs* self) { return copy_ref(self->gameSession); }
DISPOSE_EXPORT(GameSessionReadyEventArgs)

EXPORT SessionRef* MatchStatusChangedEventArgs_MatchSession(MatchStatusChangedEventArgs* self) { return copy_ref(self->matchSession); }
EXPORT uint32_t MatchStatusChangedEventArgs_MatchStatus(MatchStatusChangedEventArgs* self) { return self->status; }
DISPOSE_EXPORT(MatchStatusChangedEventArgs)

LIST_EXPORTS(UserPartyAssociationList)
EXPORT const char16_t* UserPartyAssociation_PartyId(UserPartyAssociation* self) { return keep(self->partyId); }
EXPORT List* UserPartyAssociation_QueriedXboxUserIds(UserPartyAssociation* self) { return strings(self->queried); }
LIST_EXPORTS(UserPartyAssociation_QueriedXboxUserIds)
DISPOSE_EXPORT(UserPartyAssociation)

EXPORT BOOL PartyChat_IsPartyChatActive() { return chat_active(); }
EXPORT BOOL PartyChat_GetIsPartyChatSuppressed() { return chatSuppressed; }

EXPORT void PartyChat_SetIsPartyChatSuppressed(bool val)
{
    if (val == chatSuppressed)
        return;
    bool wasActive = chat_active();
    chatSuppressed = val;
    fire(chatSuppressedChanged, val);
    if (chat_active() != wasActive)
        fire(chatActiveChanged, chat_active());
}

EXPORT BOOL PartyChat_GetPartyChatViewAsync(ObjectResultCallback callback, void* userData)
{
    if (!party)
        callback(EmptyParty, nullptr, userData);
    else
        callback(S_OK, chat_view(), userData);
    return true;
}

EXPORT void PartyChat_RegisterForIsPartyChatActiveChanged(GenericBoolCallback callback, void* userData) { chatActiveChanged.add(callback, userData); }
EXPORT void PartyChat_UnRegisterForIsPartyChatActiveChanged(GenericBoolCallback callback) { chatActiveChanged.remove(callback); }
EXPORT void PartyChat_RegisterForIsPartyChatSuppressedChanged(GenericBoolCallback callback, void* userData) { chatSuppressedChanged.add(callback, userData); }
EXPORT void PartyChat_UnRegisterForIsPartyChatSuppressedChanged(GenericBoolCallback callback) { chatSuppressedChanged.remove(callback); }
EXPORT void PartyChat_RegisterForPartyChatViewChanged(ObjectResultCallback callback, void* userData) { chatViewChanged.add(callback, userData); }
EXPORT void PartyChat_UnRegisterForPartyChatViewChanged(ObjectResultCallback callback) { chatViewChanged.remove(callback); }

// A party chat view is the list of its members.
EXPORT List* PartyChatView_Members(List* self) { return self; }
LIST_EXPORTS(PartyChatView_Members)
DISPOSE_EXPORT(PartyChatView)

// A party chat member is a copy of its party member.
EXPORT int32_t PartyChatMember_IsLocal(PartyMember* self) { return self->device == kThisConsole; }
EXPORT const char16_t* PartyChatMember_XboxUserId(PartyMember* self) { return keep(self->xboxUserId); }
DISPOSE_EXPORT(PartyChatMember)

EXPORT BOOL PartyConfig_GetSuppressGameSessionReadyToast() { return suppressToast; }
EXPORT void PartyConfig_SetSuppressGameSessionReadyToast(bool val) { suppressToast = val; }
EXPORT int32_t PartyConfig_GetSuppressGameSessionReadyToastMode() { return suppressToastMode; }
EXPORT void PartyConfig_SetSuppressGameSessionReadyToastMode(int32_t val) { suppressToastMode = val; }
