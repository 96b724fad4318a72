// Stand-in for the console's native multiplayer library "Multiplayer" and the online services
// behind it (sign-in, sessions, matchmaking, party, chat, secure networking). Those are a device
// and its servers and are not rebuilt here: this is a plain in-process program that keeps the
// state the library's calls imply, so that the project's C# code runs on this machine.
//
// Conventions: objects and strings handed out stay alive until the process ends, so the _Dispose
// exports free nothing; only the strings of ToUriPath and ToString are new copies that their
// _Dispose exports free. An ...Async call does its work, calls its callback before it returns, and
// returns true; it returns false (not started) when a required argument is missing. Local users
// are ints; the Xbox user id of local user N is the decimal text of N. Times are FILETIME values.
#pragma once

#include <algorithm>
#include <chrono>
#include <cstdint>
#include <deque>
#include <map>
#include <string>
#include <vector>

#define EXPORT extern "C" __attribute__((visibility("default")))

typedef void (*ObjectResultCallback)(uint32_t result, void* lresult, void* userData);
typedef void (*GenericActionCallback)(uint32_t result, void* userData);
typedef void (*GenericBoolCallback)(int32_t value, void* userData);

typedef std::u16string str;
typedef int32_t BOOL;  // a bool that .NET marshals without MarshalAs: 4 bytes

const uint32_t S_OK = 0;
const uint32_t E_FAIL = 0x80004005;
const uint32_t E_INVALIDARG = 0x80070057;
const uint32_t E_NOTFOUND = 0x80070490;  // HRESULT_FROM_WIN32(ERROR_NOT_FOUND)

// A copy of s that lives until the process ends.
inline const char16_t* keep(const str& s)
{
    static std::deque<str> kept;
    kept.push_back(s);
    return kept.back().c_str();
}

// A new copy of s that its caller frees with release.
inline char16_t* fresh(const str& s)
{
    char16_t* copy = new char16_t[s.size() + 1];
    std::copy(s.begin(), s.end(), copy);
    copy[s.size()] = 0;
    return copy;
}

inline void release(char16_t* p) { delete[] p; }

inline str text(const char16_t* p) { return p ? str(p) : str(); }

// The ASCII text of s (host names, base64 and numbers are all this stand-in converts).
inline std::string narrow(const str& s) { return std::string(s.begin(), s.end()); }
inline str widen(const std::string& s) { return str(s.begin(), s.end()); }

inline str xuid(int userId) { return widen(std::to_string(userId)); }

inline uint64_t now_filetime()
{
    using namespace std::chrono;
    auto unix100ns = duration_cast<nanoseconds>(system_clock::now().time_since_epoch()).count() / 100;
    return (uint64_t)unix100ns + 116444736000000000ULL;
}

// Every native list of the library: handles (or kept strings) in order.
struct List
{
    std::vector<const void*> items;
};

inline List* strings(const std::vector<str>& values)
{
    List* list = new List();
    for (const str& v : values)
        list->items.push_back(keep(v));
    return list;
}

#define LIST_EXPORTS(prefix)                                                                       \
    EXPORT uint32_t prefix##_Length(List* self) { return self ? (uint32_t)self->items.size() : 0; } \
    EXPORT const void* prefix##_GetAt(List* self, uint32_t idx)                                    \
    {                                                                                              \
        return self && idx < self->items.size() ? self->items[idx] : nullptr;                      \
    }                                                                                              \
    EXPORT void prefix##_Dispose(List*) {}

#define DISPOSE_EXPORT(prefix) EXPORT void prefix##_Dispose(void*) {}

// A session reference: service configuration id, session template and session name.
struct SessionRef
{
    str scid, templ, name;
};

inline SessionRef* copy_ref(const SessionRef* r) { return r ? new SessionRef(*r) : nullptr; }

inline bool same_ref(const SessionRef* a, const SessionRef* b)
{
    return a && b && a->scid == b->scid && a->templ == b->templ && a->name == b->name;
}
