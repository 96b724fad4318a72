// Stand-in (see common.h): secure device addresses, the association templates of the title's
// network manifest (a small table here), and the associations made from them. An address is a run
// of bytes: this console's is its host name's, a dedicated server's the name or address given.
#include <unistd.h>

#include "common.h"

const uint32_t Udp = 1, Tcp = 2;
const uint32_t Initiate = 0x1, Accept = 0x2, SendGameData = 0x200, ReceiveGameData = 0x20000;
const uint32_t InitiateFromMicrosoftConsole = 0x1, AcceptOnMicrosoftConsole = 0x100, AcceptOnXboxLiveCompute = 0x200;
const uint32_t Required = 0, NoRequirement = 2;
const uint32_t StateReady = 3;
const uint16_t kSecureDeviceFamily = 23;  // the family XboxOneEndPoint looks for
enum HostNameType { DomainName = 0, Ipv4 = 1, Ipv6 = 2 };

struct Address
{
    std::vector<uint8_t> bytes;
    str hostName;  // set for a dedicated server's address
};

struct SocketDescription
{
    str name;
    uint32_t protocol, lower, upper, usages;
};

struct Template
{
    str name, relyingParty;
    uint32_t usages, requirement;
    SocketDescription acceptor, initiator;
};

struct HostName
{
    str raw;
};

struct Association
{
    HostName *local, *remote;
    str localPort, remotePort;
    Address* address;
    std::vector<uint8_t> socketAddress;
};

static const std::vector<Template*> templates = {
    new Template{u"GameTraffic", u"game-traffic", InitiateFromMicrosoftConsole | AcceptOnMicrosoftConsole, Required,
                 {u"GameAcceptor", Udp, 3074, 3074, Accept | SendGameData | ReceiveGameData},
                 {u"GameInitiator", Udp, 3075, 3080, Initiate | SendGameData | ReceiveGameData}},
    new Template{u"ServerTraffic", u"server-traffic", InitiateFromMicrosoftConsole | AcceptOnXboxLiveCompute, NoRequirement,
                 {u"ServerAcceptor", Tcp, 4000, 4010, Accept | SendGameData | ReceiveGameData},
                 {u"ServerInitiator", Tcp, 4100, 4110, Initiate | SendGameData | ReceiveGameData}},
};

static const std::string kBase64 = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789+/";

static str to_base64(const std::vector<uint8_t>& bytes)
{
    std::string out;
    for (size_t i = 0; i < bytes.size(); i += 3)
    {
        uint32_t n = bytes[i] << 16 | (i + 1 < bytes.size() ? bytes[i + 1] << 8 : 0) | (i + 2 < bytes.size() ? bytes[i + 2] : 0);
        for (size_t k = 0; k < 4; k++)
            out += i + k <= bytes.size() ? kBase64[(n >> (18 - 6 * k)) & 63] : '=';
    }
    return widen(out);
}

// False for text that is not base64.
static bool from_base64(const std::string& in, std::vector<uint8_t>& bytes)
{
    if (in.empty() || in.size() % 4 != 0)
        return false;
    for (size_t i = 0; i < in.size(); i += 4)
    {
        uint32_t n = 0;
        int padding = 0;
        for (size_t k = 0; k < 4; k++)
        {
            char c = in[i + k];
            size_t v = kBase64.find(c);
            if (c == '=' && i + 4 == in.size() && k >= 2 && (k == 3 || in[i + 3] == '='))
                padding++, v = 0;
            else if (v == std::string::npos || padding)
                return false;
            n = n << 6 | (uint32_t)v;
        }
        for (int k = 0; k < 3 - padding; k++)
            bytes.push_back((n >> (16 - 8 * k)) & 0xFF);
    }
    return true;
}

static std::string host_name()
{
    char name[256] = {0};
    gethostname(name, sizeof(name) - 1);
    return name;
}

EXPORT Address* SecureDeviceAddress_Create()
{
    std::string name = host_name();
    return new Address{std::vector<uint8_t>(name.begin(), name.end()), str()};
}

EXPORT Address* SecureDeviceAddress_Create_Base64(const char16_t* sdaBase64)
{
    std::vector<uint8_t> bytes;
    return from_base64(narrow(text(sdaBase64)), bytes) ? new Address{bytes, str()} : nullptr;
}

EXPORT Address* SecureDeviceAddress_Create_DedicatedServerAddress(const char16_t* hostnameOrAddress)
{
    std::string name = narrow(text(hostnameOrAddress));
    return name.empty() ? nullptr : new Address{std::vector<uint8_t>(name.begin(), name.end()), text(hostnameOrAddress)};
}

EXPORT int32_t SecureDeviceAddress_Compare(Address* self, Address* other)
{
    return self->bytes < other->bytes ? -1 : other->bytes < self->bytes ? 1 : 0;
}

EXPORT char16_t* SecureDeviceAddress_ToString(Address* self) { return fresh(to_base64(self->bytes)); }
EXPORT void SecureDeviceAddress_ToString_Dispose(char16_t* oldString) { release(oldString); }
DISPOSE_EXPORT(SecureDeviceAddress)

EXPORT List* SecureDeviceAssociationTemplate_Templates()
{
    List* list = new List();
    list->items.assign(templates.begin(), templates.end());
    return list;
}
LIST_EXPORTS(SecureDeviceAssociationTemplateList)

EXPORT Template* SecureDeviceAssociationTemplate_GetTemplateByName(const char16_t* templateName)
{
    for (Template* t : templates)
        if (t->name == text(templateName))
            return t;
    return nullptr;
}

EXPORT SocketDescription* SecureDeviceAssociationTemplate_AcceptorSocketDescription(Template* self) { return &self->acceptor; }
EXPORT SocketDescription* SecureDeviceAssociationTemplate_InitiatorSocketDescription(Template* self) { return &self->initiator; }
EXPORT uint32_t SecureDeviceAssociationTemplate_AllowedUsages(Template* self) { return self->usages; }
EXPORT uint32_t SecureDeviceAssociationTemplate_MultiplayerSessionRequirement(Template* self) { return self->requirement; }
EXPORT const char16_t* SecureDeviceAssociationTemplate_Name(Template* self) { return keep(self->name); }
EXPORT const char16_t* SecureDeviceAssociationTemplate_RelyingParty(Template* self) { return keep(self->relyingParty); }
DISPOSE_EXPORT(SecureDeviceAssociationTemplate)

EXPORT uint32_t SecureDeviceSocketDescription_AllowedUsages(SocketDescription* self) { return self->usages; }
EXPORT uint32_t SecureDeviceSocketDescription_BoundPortRangeLower(SocketDescription* self) { return self->lower; }
EXPORT uint32_t SecureDeviceSocketDescription_BoundPortRangeUpper(SocketDescription* self) { return self->upper; }
EXPORT uint32_t SecureDeviceSocketDescription_IpProtocol(SocketDescription* self) { return self->protocol; }
EXPORT const char16_t* SecureDeviceSocketDescription_Name(SocketDescription* self) { return keep(self->name); }
DISPOSE_EXPORT(SecureDeviceSocketDescription)

EXPORT BOOL SecureDeviceAssociationTemplate_CreateAssociationAsync(Template* self, Address* remoteSecureDeviceAddress,
                                                                   ObjectResultCallback callback, void* userData)
{
    if (!self || !remoteSecureDeviceAddress)
        return false;
    Address* remote = remoteSecureDeviceAddress;
    uint16_t port = (uint16_t)self->acceptor.lower;
    Association* a = new Association{new HostName{widen(host_name())},
                                     new HostName{remote->hostName.empty() ? to_base64(remote->bytes) : remote->hostName},
                                     widen(std::to_string(self->initiator.lower)), widen(std::to_string(port)), remote, {}};
    // The family (little-endian, as XboxOneEndPoint reads it), the port (network order), then the address.
    a->socketAddress = {kSecureDeviceFamily & 0xFF, kSecureDeviceFamily >> 8, (uint8_t)(port >> 8), (uint8_t)(port & 0xFF)};
    a->socketAddress.insert(a->socketAddress.end(), remote->bytes.begin(), remote->bytes.end());
    callback(S_OK, a, userData);
    return true;
}

EXPORT HostName* SecureDeviceAssociation_LocalHostName(Association* self) { return self->local; }
EXPORT HostName* SecureDeviceAssociation_RemoteHostName(Association* self) { return self->remote; }
EXPORT const char16_t* SecureDeviceAssociation_LocalPort(Association* self) { return keep(self->localPort); }
EXPORT const char16_t* SecureDeviceAssociation_RemotePort(Association* self) { return keep(self->remotePort); }
EXPORT Address* SecureDeviceAssociation_RemoteSecureDeviceAddress(Association* self) { return self->address; }
EXPORT uint32_t SecureDeviceAssociation_State(Association*) { return StateReady; }
EXPORT uint8_t* SecureDeviceAssociation_GetRemoteSocketAddressBytes(Association* self)
{
    return self ? self->socketAddress.data() : nullptr;
}
EXPORT void SecureDeviceAssociation_DisposeRemoteSocketAddressBytes(uint8_t*) {}
DISPOSE_EXPORT(SecureDeviceAssociation)

static bool dotted_quad(const std::string& s)
{
    int parts = 0, digits = 0, value = 0;
    for (char c : s + ".")
    {
        if (c == '.')
        {
            if (digits == 0 || value > 255)
                return false;
            parts++, digits = 0, value = 0;
        }
        else if (c >= '0' && c <= '9' && digits < 3)
            value = value * 10 + (c - '0'), digits++;
        else
            return false;
    }
    return parts == 4;
}

EXPORT const char16_t* HostName_RawName(HostName* self) { return keep(self->raw); }
EXPORT const char16_t* HostName_DisplayName(HostName* self) { return keep(self->raw); }

EXPORT const char16_t* HostName_CanonicalName(HostName* self)
{
    str lower = self->raw;
    for (char16_t& c : lower)
        if (c >= u'A' && c <= u'Z')
            c = c - u'A' + u'a';
    return keep(lower);
}

EXPORT uint32_t HostName_Type(HostName* self)
{
    std::string name = narrow(self->raw);
    return dotted_quad(name) ? Ipv4 : name.find(':') != std::string::npos ? Ipv6 : DomainName;
}
DISPOSE_EXPORT(HostName)
