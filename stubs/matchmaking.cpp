// Stand-in (see common.h): matchmaking hoppers and their tickets. A hopper is a service
// configuration id with a hopper name and keeps its tickets in the order they came; two searching
// tickets in one hopper are matched into one new target session. Timeouts and estimated waits are
// in seconds.
#include "common.h"

enum TicketStatus { Unknown = 0, Expired, Searching, Found, Canceled };

struct Ticket
{
    str id;
    SessionRef* ticketSession;
    int32_t preserveSession;
    str attributes;
    int64_t timeout;
    uint64_t created;
    int32_t status;
    SessionRef* targetSession;
};

struct Hopper
{
    std::vector<Ticket*> tickets;
};

struct CreateMatchTicketResponse
{
    str matchTicketId;
    int64_t estimatedWaitTime = 0;
};

struct HopperStatisticsResponse
{
    str hopperName;
    uint32_t playersWaitingToMatch = 0;
    int64_t estimatedWaitTime = 0;
};

struct MatchTicketDetailsResponse
{
    int32_t matchStatus = Unknown;
    int32_t preserveSession = 0;
    SessionRef* ticketSession = nullptr;
    SessionRef* targetSession = nullptr;
    str ticketAttributes;
    int64_t estimatedWaitTime = 0;
};

static std::map<str, Hopper> hoppers;
static int ticketCount = 0, matchCount = 0;

static Hopper& hopper(const char16_t* scid, const char16_t* name) { return hoppers[text(scid) + u"|" + text(name)]; }

// Seconds left before a searching ticket times out; a ticket whose time is up becomes Expired.
static int64_t time_left(Ticket* t)
{
    if (t->status != Searching)
        return 0;
    int64_t left = t->timeout - (int64_t)((now_filetime() - t->created) / 10000000ULL);
    if (left <= 0)
    {
        t->status = Expired;
        return 0;
    }
    return left;
}

static std::vector<Ticket*> searching(Hopper& h)
{
    std::vector<Ticket*> found;
    for (Ticket* t : h.tickets)
        if (time_left(t) > 0)
            found.push_back(t);
    return found;
}

static Ticket* find_ticket(Hopper& h, const char16_t* id)
{
    for (Ticket* t : h.tickets)
        if (t->id == text(id))
            return t;
    return nullptr;
}

EXPORT BOOL MatchmakingServiceManager_CreateMatchTicketAsync(int32_t, SessionRef* ticketSessionReference,
                                                             const char16_t* scid, const char16_t* hopperName,
                                                             int64_t ticketTimeout, int32_t preserveSession,
                                                             const char16_t* ticketAttributesJson,
                                                             ObjectResultCallback callback, void* userData)
{
    if (!scid || !hopperName || !ticketAttributesJson)
        return false;
    if (!ticketSessionReference)
    {
        callback(E_INVALIDARG, nullptr, userData);
        return true;
    }
    Hopper& h = hopper(scid, hopperName);
    Ticket* t = new Ticket{widen("ticket-" + std::to_string(++ticketCount)), copy_ref(ticketSessionReference),
                           preserveSession, text(ticketAttributesJson), ticketTimeout, now_filetime(), Searching,
                           nullptr};
    h.tickets.push_back(t);
    std::vector<Ticket*> waiting = searching(h);
    if (waiting.size() >= 2)
    {
        SessionRef* first = waiting[0]->ticketSession;
        SessionRef* target = new SessionRef{first->scid, first->templ, widen("match-" + std::to_string(++matchCount))};
        for (int i = 0; i < 2; i++)
        {
            waiting[i]->status = Found;
            waiting[i]->targetSession = target;
        }
    }
    callback(S_OK, new CreateMatchTicketResponse{t->id, time_left(t)}, userData);
    return true;
}

EXPORT BOOL MatchmakingServiceManager_GetMatchTicketDetailsAsync(int32_t, const char16_t* scid,
                                                                 const char16_t* hopperName, const char16_t* ticketId,
                                                                 ObjectResultCallback callback, void* userData)
{
    if (!scid || !hopperName || !ticketId)
        return false;
    Ticket* t = find_ticket(hopper(scid, hopperName), ticketId);
    if (!t)
    {
        callback(E_NOTFOUND, nullptr, userData);
        return true;
    }
    int64_t left = time_left(t);
    callback(S_OK,
             new MatchTicketDetailsResponse{t->status, t->preserveSession, t->ticketSession, t->targetSession,
                                            t->attributes, left},
             userData);
    return true;
}

EXPORT BOOL MatchmakingServiceManager_GetHopperStatisticsAsync(int32_t, const char16_t* scid,
                                                               const char16_t* hopperName,
                                                               ObjectResultCallback callback, void* userData)
{
    if (!scid || !hopperName)
        return false;
    std::vector<Ticket*> waiting = searching(hopper(scid, hopperName));
    int64_t wait = 0;
    for (Ticket* t : waiting)
        wait = std::max(wait, time_left(t));
    callback(S_OK, new HopperStatisticsResponse{text(hopperName), (uint32_t)waiting.size(), wait}, userData);
    return true;
}

EXPORT BOOL MatchmakingServiceManager_DeleteMatchTicketAsync(int32_t, const char16_t* scid, const char16_t* hopperName,
                                                             const char16_t* ticketId, GenericActionCallback callback,
                                                             void* userData)
{
    if (!scid || !hopperName || !ticketId)
        return false;
    Hopper& h = hopper(scid, hopperName);
    Ticket* t = find_ticket(h, ticketId);
    if (!t)
    {
        callback(E_NOTFOUND, userData);
        return true;
    }
    h.tickets.erase(std::find(h.tickets.begin(), h.tickets.end(), t));
    callback(S_OK, userData);
    return true;
}

EXPORT CreateMatchTicketResponse* CreateMatchTicketResponse_Create() { return new CreateMatchTicketResponse(); }
EXPORT int64_t CreateMatchTicketResponse_EstimatedWaitTime(CreateMatchTicketResponse* self) { return self->estimatedWaitTime; }
EXPORT const char16_t* CreateMatchTicketResponse_MatchTicketId(CreateMatchTicketResponse* self) { return keep(self->matchTicketId); }
DISPOSE_EXPORT(CreateMatchTicketResponse)

EXPORT HopperStatisticsResponse* HopperStatisticsResponse_Create() { return new HopperStatisticsResponse(); }
EXPORT int64_t HopperStatisticsResponse_EstimatedWaitTime(HopperStatisticsResponse* self) { return self->estimatedWaitTime; }
EXPORT const char16_t* HopperStatisticsResponse_HopperName(HopperStatisticsResponse* self) { return keep(self->hopperName); }
EXPORT uint32_t HopperStatisticsResponse_PlayersWaitingToMatch(HopperStatisticsResponse* self) { return self->playersWaitingToMatch; }
DISPOSE_EXPORT(HopperStatisticsResponse)

EXPORT MatchTicketDetailsResponse* MatchTicketDetailsResponse_Create() { return new MatchTicketDetailsResponse(); }
EXPORT int64_t MatchTicketDetailsResponse_EstimatedWaitTime(MatchTicketDetailsResponse* self) { return self->estimatedWaitTime; }
EXPORT uint32_t MatchTicketDetailsResponse_MatchStatus(MatchTicketDetailsResponse* self) { return self->matchStatus; }
EXPORT uint32_t MatchTicketDetailsResponse_PreserveSession(MatchTicketDetailsResponse* self) { return self->preserveSession; }
EXPORT SessionRef* MatchTicketDetailsResponse_TargetSession(MatchTicketDetailsResponse* self) { return copy_ref(self->targetSession); }
EXPORT const char16_t* MatchTicketDetailsResponse_TicketAttributes(MatchTicketDetailsResponse* self) { return keep(self->ticketAttributes); }
EXPORT SessionRef* MatchTicketDetailsResponse_TicketSession(MatchTicketDetailsResponse* self) { return copy_ref(self->ticketSession); }
DISPOSE_EXPORT(MatchTicketDetailsResponse)
