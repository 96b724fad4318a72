// Stand-in (see common.h): session references, their URI paths, and the log of callback errors.
#include <cstdio>

#include "common.h"

static SessionRef* create_ref(const char16_t* name, const char16_t* scid, const char16_t* templ)
{
    if (!name || !scid || !templ)
        return nullptr;
    return new SessionRef{scid, templ, name};
}

#define REFERENCE_EXPORTS(prefix)                                                                         \
    EXPORT SessionRef* prefix##_Create(const char16_t* sessionName, const char16_t* serviceConfigId,      \
                                       const char16_t* sessionTemplateName)                               \
    {                                                                                                     \
        return create_ref(sessionName, serviceConfigId, sessionTemplateName);                             \
    }                                                                                                     \
    EXPORT const char16_t* prefix##_ServiceConfigurationId(SessionRef* self) { return keep(self->scid); } \
    EXPORT const char16_t* prefix##_SessionName(SessionRef* self) { return keep(self->name); }            \
    EXPORT const char16_t* prefix##_SessionTemplateName(SessionRef* self) { return keep(self->templ); }   \
    DISPOSE_EXPORT(prefix)

REFERENCE_EXPORTS(ServicesMultiplayerSessionReference)
REFERENCE_EXPORTS(WindowsMultiplayerSessionReference)

static const str kServiceConfigs = u"serviceconfigs", kTemplates = u"sessionTemplates", kSessions = u"sessions";

EXPORT char16_t* ServicesMultiplayerSessionReference_ToUriPath(SessionRef* self)
{
    return fresh(u"/" + kServiceConfigs + u"/" + self->scid + u"/" + kTemplates + u"/" + self->templ + u"/" +
                kSessions + u"/" + self->name);
}

EXPORT void ServicesMultiplayerSessionReference_ToUriPath_Dispose(char16_t* stringhandle) { release(stringhandle); }

// Takes /serviceconfigs/{scid}/sessionTemplates/{template}/sessions/{name} and nothing else.
EXPORT SessionRef* ServicesMultiplayerSessionReference_ParseFromUriPath(const char16_t* uriPath)
{
    str path = text(uriPath);
    std::vector<str> parts;
    size_t start = 0;
    while (start <= path.size())
    {
        size_t slash = path.find(u'/', start);
        if (slash == str::npos)
            slash = path.size();
        parts.push_back(path.substr(start, slash - start));
        start = slash + 1;
    }
    if (parts.size() != 7 || !parts[0].empty() || parts[1] != kServiceConfigs || parts[3] != kTemplates ||
        parts[5] != kSessions || parts[2].empty() || parts[4].empty() || parts[6].empty())
        return nullptr;
    return new SessionRef{parts[2], parts[4], parts[6]};
}

EXPORT void LogCallbackException(const char16_t* message)
{
    fprintf(stderr, "callback exception: %s\n", narrow(text(message)).c_str());
}
