// Stand-in (see common.h): the multiplayer session service. Sessions are kept by their reference;
// each handle handed out is a snapshot that never changes. Writes, queries, activities, invites
// and the real-time change notifications work on that store. Values that nothing in the library
// can set keep one default each: no keywords or groups, IsMyTurn 0, Closed 0, TitleId 0,
// MaxMembersCount 100, join restriction None, status Active and visibility Open.
#include "common.h"

const uint32_t HTTP_E_STATUS_CONFLICT = 0x80190199;  // HTTP 409
const uint32_t E_ACCESSDENIED = 0x80070005;

enum WriteMode { CreateNew = 0, UpdateOrCreateNew, UpdateExisting, SynchronizedUpdate };
enum WriteStatus { Unknown = 0, Created, Updated, Conflict, NotFound };
const uint32_t RestrictionNone = 1, StatusActive = 1, VisibilityAny = 1, VisibilityOpen = 5, MaxMembersCount = 100;

struct Session
{
    SessionRef ref;
    uint64_t changeNumber = 0;  // 0 while unwritten
    std::vector<int32_t> members;
    std::vector<str> initiators;
    uint64_t startTime = 0;
    str branch;
};

struct SessionMember
{
    const Session* session;
    size_t index;
};

struct SessionConstants
{
    std::vector<str> initiators;
};

struct QualityOfServiceMeasurements
{
    str memberXboxUserId;
};

struct WriteSessionResult
{
    bool succeeded;
    uint32_t status;
    Session* session;
    str details;
};

struct SessionStates
{
    Session* session;
    str xboxUserId;
};

struct Activity
{
    str owner, handleId;
    SessionRef ref;
};

struct ChangeEventArgs
{
    str branch;
    uint64_t changeNumber;
    SessionRef ref;
};

struct SubscriptionLostEventArgs
{
    int32_t userId;
};

struct Registration
{
    int32_t userId;
    bool sessionChanged;
    ObjectResultCallback callback;
    void* userData;
};

static std::map<str, Session*> store;  // the written sessions, by key
static std::vector<str> written;       // their keys, in the order they were created
static std::vector<Activity*> activities;
static std::map<str, str> handles;  // invite and activity handle ids, to session keys
static std::map<int64_t, Registration> registrations;
static std::vector<int32_t> subscribed;
static int handleCount = 0, branchCount = 0;
static int64_t tokenCount = 0;

static str key(const SessionRef& r) { return r.scid + u"|" + r.templ + u"|" + r.name; }
static Session* snapshot(const Session* s) { return s ? new Session(*s) : nullptr; }
static Session* stored(const SessionRef& r) { return store.count(key(r)) ? store[key(r)] : nullptr; }
static str device_token(int32_t userId) { return u"device-" + xuid(userId); }
static str new_handle() { return widen("handle-" + std::to_string(++handleCount)); }

static bool is_member(const Session* s, const str& id)
{
    for (int32_t m : s->members)
        if (xuid(m) == id)
            return true;
    return false;
}

static void notify_change(const Session* s)
{
    std::vector<Registration> picked;  // a handler may unregister itself while it is called
    for (auto& r : registrations)
        if (r.second.sessionChanged && is_member(s, xuid(r.second.userId)) &&
            std::find(subscribed.begin(), subscribed.end(), r.second.userId) != subscribed.end())
            picked.push_back(r.second);
    for (const Registration& r : picked)
        r.callback(S_OK, new ChangeEventArgs{s->branch, s->changeNumber, s->ref}, r.userData);
}

// Applies one write; gives its status, and the stored session when it succeeded.
static uint32_t write(int32_t userId, const Session* session, int32_t mode, Session** result)
{
    Session* current = stored(session->ref);
    if (current && mode == CreateNew)
        return Conflict;
    if (!current && (mode == UpdateExisting || mode == SynchronizedUpdate))
        return NotFound;
    if (current && mode == SynchronizedUpdate && session->changeNumber < current->changeNumber)
        return Conflict;
    Session* next = snapshot(current ? current : session);
    if (!current)
    {
        next->initiators = {xuid(userId)};
        next->startTime = now_filetime();
        next->branch = widen("branch-" + std::to_string(++branchCount));
        written.push_back(key(next->ref));
    }
    if (std::find(next->members.begin(), next->members.end(), userId) == next->members.end())
        next->members.push_back(userId);
    next->changeNumber++;
    store[key(next->ref)] = next;
    *result = next;
    notify_change(next);
    return current ? Updated : Created;
}

EXPORT BOOL MultiplayerServiceManager_GetCurrentSessionAsync(int32_t, SessionRef* sessionReference,
                                                             ObjectResultCallback callback, void* userData)
{
    if (!sessionReference)
        return false;
    Session* current = stored(*sessionReference);
    Session* s = current ? snapshot(current) : new Session();
    if (!current)
        s->ref = *sessionReference;
    callback(S_OK, s, userData);
    return true;
}

EXPORT BOOL MultiplayerServiceManager_WriteSessionAsync(int32_t userId, Session* multiplayerSession, int32_t mode,
                                                        const char16_t*, ObjectResultCallback callback, void* userData)
{
    if (!multiplayerSession)
        return false;
    Session* result = nullptr;
    uint32_t status = write(userId, multiplayerSession, mode, &result);
    if (result)
        callback(S_OK, snapshot(result), userData);
    else
        callback(status == NotFound ? E_NOTFOUND : HTTP_E_STATUS_CONFLICT, nullptr, userData);
    return true;
}

EXPORT BOOL MultiplayerServiceManager_TryWriteSessionAsync(int32_t userId, Session* multiplayerSession, int32_t mode,
                                                           const char16_t*, ObjectResultCallback callback, void* userData)
{
    if (!multiplayerSession)
        return false;
    Session* result = nullptr;
    uint32_t status = write(userId, multiplayerSession, mode, &result);
    static const char16_t* details[] = {u"unknown", u"created", u"updated", u"conflict", u"not found"};
    callback(S_OK, new WriteSessionResult{result != nullptr, status, snapshot(stored(multiplayerSession->ref)), details[status]},
             userData);
    return true;
}

EXPORT const char16_t* WriteSessionResult_Details(WriteSessionResult* self) { return keep(self->details); }
EXPORT Session* WriteSessionResult_Session(WriteSessionResult* self) { return self->session; }
EXPORT uint32_t WriteSessionResult_Status(WriteSessionResult* self) { return self->status; }
EXPORT int32_t WriteSessionResult_Succeeded(WriteSessionResult* self) { return self->succeeded; }
DISPOSE_EXPORT(WriteSessionResult)

EXPORT List* MultiplayerSession_HostCandidates(Session* self)
{
    std::vector<str> tokens;
    for (int32_t m : self->members)
        tokens.push_back(device_token(m));
    return strings(tokens);
}
LIST_EXPORTS(MultiplayerSession_HostCandidates)

EXPORT SessionConstants* MultiplayerSession_SessionConstants(Session* self) { return new SessionConstants{self->initiators}; }
EXPORT List* MultiplayerSessionConstants_InitiatorXboxUserIds(SessionConstants* self) { return strings(self->initiators); }
LIST_EXPORTS(MultiplayerSessionConstants_InitiatorXboxUserIds)

EXPORT List* MultiplayerSession_Members(Session* self)
{
    List* list = new List();
    for (size_t i = 0; i < self->members.size(); i++)
        list->items.push_back(new SessionMember{self, i});
    return list;
}
LIST_EXPORTS(MultiplayerSession_Members)

// The Xbox user ids of the members other than this one.
static std::vector<str> others(SessionMember* self)
{
    std::vector<str> ids;
    for (size_t i = 0; i < self->session->members.size(); i++)
        if (i != self->index)
            ids.push_back(xuid(self->session->members[i]));
    return ids;
}

EXPORT List* MultiplayerSessionMember_Encounters(SessionMember* self) { return strings(others(self)); }
LIST_EXPORTS(MultiplayerSessionMember_Encounters)
EXPORT List* MultiplayerSessionMember_Groups(SessionMember*) { return new List(); }
LIST_EXPORTS(MultiplayerSessionMember_Groups)
EXPORT List* MultiplayerSessionMember_MemberMeasurements(SessionMember* self)
{
    List* list = new List();
    for (const str& id : others(self))
        list->items.push_back(new QualityOfServiceMeasurements{id});
    return list;
}
LIST_EXPORTS(MultiplayerSessionMember_MemberMeasurements)

static bool has(const char16_t* filter) { return filter && *filter; }

static List* find_sessions(int32_t userId, const char16_t* scid, const char16_t* templ,
                           const std::vector<str>& memberIds, const char16_t* keyword, int32_t visibility,
                           uint32_t maxItems)
{
    List* list = new List();
    for (const str& k : written)
    {
        Session* s = store[k];
        bool anyMember = memberIds.empty();
        for (const str& id : memberIds)
            anyMember = anyMember || is_member(s, id);
        if (s->ref.scid != text(scid) || (has(templ) && s->ref.templ != templ) || !anyMember || has(keyword) ||
            (visibility > (int32_t)VisibilityAny && (uint32_t)visibility != VisibilityOpen) ||
            list->items.size() >= maxItems)
            continue;
        list->items.push_back(new SessionStates{snapshot(s), xuid(userId)});
    }
    return list;
}

static std::vector<str> ids(const char16_t** values, uint32_t count)
{
    std::vector<str> result;
    for (uint32_t i = 0; values && i < count; i++)
        result.push_back(text(values[i]));
    return result;
}

EXPORT BOOL MultiplayerServiceManager_GetSessionsAsync(int32_t userId, const char16_t* scid, const char16_t* templ,
                                                       const char16_t* xboxUserIdFilter, const char16_t* keywordFilter,
                                                       int32_t visibilityFilter, uint32_t, bool, bool, bool,
                                                       uint32_t maxItems, ObjectResultCallback callback, void* userData)
{
    if (!scid)
        return false;
    std::vector<str> memberIds;
    if (has(xboxUserIdFilter))
        memberIds.push_back(xboxUserIdFilter);
    callback(S_OK, find_sessions(userId, scid, templ, memberIds, keywordFilter, visibilityFilter, maxItems), userData);
    return true;
}

EXPORT BOOL MultiplayerServiceManager_GetSessionsForUsersFilterAsync(int32_t userId, const char16_t* scid,
                                                                     const char16_t* templ, const char16_t** xboxUserIds,
                                                                     uint32_t numXboxUserIds, const char16_t* keywordFilter,
                                                                     int32_t visibilityFilter, uint32_t, bool, bool, bool,
                                                                     uint32_t maxItems, ObjectResultCallback callback,
                                                                     void* userData)
{
    if (!scid || !xboxUserIds || numXboxUserIds == 0)
        return false;
    callback(S_OK,
             find_sessions(userId, scid, templ, ids(xboxUserIds, numXboxUserIds), keywordFilter, visibilityFilter, maxItems),
             userData);
    return true;
}

LIST_EXPORTS(MultiplayerSessionStatesList)

EXPORT uint32_t MultiplayerSessionStates_AcceptedMemberCount(SessionStates* self) { return (uint32_t)self->session->members.size(); }
EXPORT int32_t MultiplayerSessionStates_IsMyTurn(SessionStates*) { return 0; }
EXPORT uint32_t MultiplayerSessionStates_JoinRestriction(SessionStates*) { return RestrictionNone; }
EXPORT List* MultiplayerSessionStates_Keywords(SessionStates*) { return new List(); }
LIST_EXPORTS(MultiplayerSessionStates_Keywords)
EXPORT SessionRef* MultiplayerSessionStates_SessionReference(SessionStates* self) { return copy_ref(&self->session->ref); }
EXPORT uint64_t MultiplayerSessionStates_StartTime(SessionStates* self) { return self->session->startTime; }
EXPORT uint32_t MultiplayerSessionStates_Status(SessionStates*) { return StatusActive; }
EXPORT uint32_t MultiplayerSessionStates_Visibility(SessionStates*) { return VisibilityOpen; }
EXPORT const char16_t* MultiplayerSessionStates_XboxUserId(SessionStates* self) { return keep(self->xboxUserId); }
DISPOSE_EXPORT(MultiplayerSessionStates)

EXPORT BOOL MultiplayerServiceManager_SetActivityAsync(int32_t userId, SessionRef* sessionReference,
                                                       GenericActionCallback callback, void* userData)
{
    if (!sessionReference)
        return false;
    Session* s = stored(*sessionReference);
    if (!s || !is_member(s, xuid(userId)))
    {
        callback(E_ACCESSDENIED, userData);
        return true;
    }
    for (auto a = activities.begin(); a != activities.end(); ++a)
        if ((*a)->owner == xuid(userId) && (*a)->ref.scid == s->ref.scid)
        {
            activities.erase(a);
            break;
        }
    Activity* activity = new Activity{xuid(userId), new_handle(), s->ref};
    activities.push_back(activity);
    handles[activity->handleId] = key(s->ref);
    callback(S_OK, userData);
    return true;
}

EXPORT BOOL MultiplayerServiceManager_ClearActivityAsync(int32_t userId, const char16_t* scid,
                                                         GenericActionCallback callback, void* userData)
{
    if (!scid)
        return false;
    for (auto a = activities.begin(); a != activities.end(); ++a)
        if ((*a)->owner == xuid(userId) && (*a)->ref.scid == scid)
        {
            activities.erase(a);
            callback(S_OK, userData);
            return true;
        }
    callback(E_NOTFOUND, userData);
    return true;
}

EXPORT BOOL MultiplayerServiceManager_GetActivitiesForUsersAsync(int32_t, const char16_t* scid,
                                                                 const char16_t** xboxUserIds, uint32_t numXboxUserIds,
                                                                 ObjectResultCallback callback, void* userData)
{
    if (!scid || !xboxUserIds)
        return false;
    List* list = new List();
    for (const str& id : ids(xboxUserIds, numXboxUserIds))
        for (Activity* a : activities)
            if (a->owner == id && a->ref.scid == scid)
                list->items.push_back(a);
    callback(S_OK, list, userData);
    return true;
}

// No social graph is known here: the group of an owner is everyone else with an activity.
EXPORT BOOL MultiplayerServiceManager_GetActivitiesForSocialGroupAsync(int32_t, const char16_t* scid,
                                                                       const char16_t* socialGroupOwnerXboxUserId, int32_t,
                                                                       ObjectResultCallback callback, void* userData)
{
    if (!scid || !socialGroupOwnerXboxUserId)
        return false;
    List* list = new List();
    for (Activity* a : activities)
        if (a->owner != socialGroupOwnerXboxUserId && a->ref.scid == scid)
            list->items.push_back(a);
    callback(S_OK, list, userData);
    return true;
}

LIST_EXPORTS(MultiplayerActivityDetailsList)

EXPORT int32_t MultiplayerActivityDetails_Closed(Activity*) { return 0; }
EXPORT const char16_t* MultiplayerActivityDetails_HandleId(Activity* self) { return keep(self->handleId); }
EXPORT uint32_t MultiplayerActivityDetails_JoinRestriction(Activity*) { return RestrictionNone; }
EXPORT uint32_t MultiplayerActivityDetails_MaxMembersCount(Activity*) { return MaxMembersCount; }
EXPORT uint32_t MultiplayerActivityDetails_MembersCount(Activity* self)
{
    Session* s = stored(self->ref);
    return s ? (uint32_t)s->members.size() : 0;
}
EXPORT const char16_t* MultiplayerActivityDetails_OwnerXboxUserId(Activity* self) { return keep(self->owner); }
EXPORT SessionRef* MultiplayerActivityDetails_SessionReference(Activity* self) { return copy_ref(&self->ref); }
EXPORT uint32_t MultiplayerActivityDetails_TitleId(Activity*) { return 0; }
EXPORT uint32_t MultiplayerActivityDetails_Visibility(Activity*) { return VisibilityOpen; }
DISPOSE_EXPORT(MultiplayerActivityDetails)

EXPORT BOOL MultiplayerServiceManager_SendInvitesAsync(int32_t, SessionRef* sessionReference, const char16_t** xboxUserIds,
                                                       uint32_t numXboxUserIds, uint32_t, const char16_t*, const char16_t*,
                                                       ObjectResultCallback callback, void* userData)
{
    if (!sessionReference)
        return false;
    if (!stored(*sessionReference) || !xboxUserIds || numXboxUserIds == 0)
    {
        callback(stored(*sessionReference) ? E_INVALIDARG : E_NOTFOUND, nullptr, userData);
        return true;
    }
    std::vector<str> invites;
    for (uint32_t i = 0; i < numXboxUserIds; i++)
    {
        invites.push_back(new_handle());
        handles[invites.back()] = key(*sessionReference);
    }
    callback(S_OK, strings(invites), userData);
    return true;
}

LIST_EXPORTS(InvitationHandleIdList)

EXPORT BOOL MultiplayerServiceManager_GetCurrentSessionByHandleAsync(int32_t, const char16_t* handleId,
                                                                     ObjectResultCallback callback, void* userData)
{
    if (!handleId)
        return false;
    if (!handles.count(handleId))
        callback(E_NOTFOUND, nullptr, userData);
    else
        callback(S_OK, snapshot(store[handles[handleId]]), userData);
    return true;
}

// The console's invite screen does not exist here: a written session is all it needs.
EXPORT BOOL MultiplayerServiceManager_ShowSendGameInvitesAsync(int32_t, SessionRef* sessionReference, const char16_t*,
                                                               const char16_t*, GenericActionCallback callback,
                                                               void* userData)
{
    if (!sessionReference)
        return false;
    callback(stored(*sessionReference) ? S_OK : E_NOTFOUND, userData);
    return true;
}

static int64_t add_registration(int32_t userId, bool sessionChanged, ObjectResultCallback callback, void* userData)
{
    registrations[++tokenCount] = Registration{userId, sessionChanged, callback, userData};
    return tokenCount;
}

static bool remove_registration(int32_t userId, bool sessionChanged, int64_t token)
{
    auto r = registrations.find(token);
    if (r == registrations.end() || r->second.userId != userId || r->second.sessionChanged != sessionChanged)
        return false;
    registrations.erase(r);
    return true;
}

EXPORT int64_t RTAMultiplayer_RegisterForMultiplayerSessionChangedCallback(int32_t userId, ObjectResultCallback callback,
                                                                           void* userData)
{
    return add_registration(userId, true, callback, userData);
}

EXPORT int64_t RTAMultiplayer_RegisterMultiplayerSubscriptionsLostCallback(int32_t userId, ObjectResultCallback callback,
                                                                           void* userData)
{
    return add_registration(userId, false, callback, userData);
}

EXPORT BOOL RTAMultiplayer_UnRegisterForMultiplayerSessionChangedCallback(int32_t userId, int64_t eventHandler)
{
    return remove_registration(userId, true, eventHandler);
}

EXPORT BOOL RTAMultiplayer_UnRegisterMultiplayerSubscriptionsLostCallback(int32_t userId, int64_t eventHandler)
{
    return remove_registration(userId, false, eventHandler);
}

EXPORT BOOL RTAMultiplayer_UnRegisterBothMultiplayerCallback(int32_t userId, int64_t sessionChangedEventHandler,
                                                                int64_t subscriptionLostEventHandler)
{
    bool changed = remove_registration(userId, true, sessionChangedEventHandler);
    bool lost = remove_registration(userId, false, subscriptionLostEventHandler);
    return changed && lost;
}

EXPORT BOOL RTAMultiplayer_EnableMultiplayerSubscriptions(int32_t userId)
{
    if (std::find(subscribed.begin(), subscribed.end(), userId) == subscribed.end())
        subscribed.push_back(userId);
    return true;
}

EXPORT BOOL RTAMultiplayer_DisableMultiplayerSubscriptions(int32_t userId)
{
    auto s = std::find(subscribed.begin(), subscribed.end(), userId);
    if (s == subscribed.end())
        return false;
    subscribed.erase(s);
    std::vector<Registration> picked;
    for (auto& r : registrations)
        if (!r.second.sessionChanged && r.second.userId == userId)
            picked.push_back(r.second);
    for (const Registration& r : picked)
        r.callback(S_OK, new SubscriptionLostEventArgs{userId}, r.userData);
    return true;
}

EXPORT const char16_t* MultiplayerSessionChangeEventArgs_Branch(ChangeEventArgs* self) { return keep(self->branch); }
EXPORT uint64_t MultiplayerSessionChangeEventArgs_ChangeNumber(ChangeEventArgs* self) { return self->changeNumber; }
EXPORT SessionRef* MultiplayerSessionChangeEventArgs_SessionReference(ChangeEventArgs* self) { return copy_ref(&self->ref); }
DISPOSE_EXPORT(MultiplayerSessionChangeEventArgs)
DISPOSE_EXPORT(MultiplayerSubscriptionLostEventArgs)
