/*
 * Exercises secure device addresses, association templates, the associations they create (wrapped
 * as SecureTunnel) and XboxOneEndPoint serialization. Associate looks up a template by name and
 * creates an association to the given address, and the tests then read state, ports and host names
 * from the resulting tunnel. The end-point tests serialize a tunnel-backed end point into a
 * SocketAddress and rebuild it from that. They check that rebuilding rejects a null input, a wrong
 * family, a wrong size or altered bytes.
 */
using System;
using System.Net;
using System.Net.Sockets;
using Multiplayer;
using UnityEngine.XboxOne;
using Xunit;

namespace Multiplayer.Tests
{
    public class SecureDeviceTests
    {
        static SecureTunnel Associate(string templateName, IntPtr address)
        {
            // An unknown template name yields a zero pointer, and the creation call then receives
            // it unchanged.
            IntPtr template = SecureDeviceAssociationTemplatePlugin.SecureDeviceAssociationTemplate_GetTemplateByName(templateName);
            return new SecureTunnel(Native.Object(cb => SecureDeviceAssociationTemplatePlugin.SecureDeviceAssociationTemplate_CreateAssociationAsync(template, address, cb, IntPtr.Zero)).Handle);
        }

        static string Text(IntPtr address)
        {
            // The native string is copied into a managed one before it is disposed. Disposing
            // first would leave Native.Text reading freed memory.
            IntPtr text = SecureDeviceAddressPlugin.SecureDeviceAddress_ToString(address);
            string result = Native.Text(text);
            SecureDeviceAddressPlugin.SecureDeviceAddress_ToString_Dispose(text);
            return result;
        }

        [Fact]
        public void AddressesRoundTripAndCompare()
        {
            // a and sameAsA come from the same text and b from different text, so comparison
            // orders a before b and finds a equal to sameAsA.
            IntPtr a = SecureDeviceAddressPlugin.SecureDeviceAddress_Create_Base64("AQIDBA==");
            IntPtr b = SecureDeviceAddressPlugin.SecureDeviceAddress_Create_Base64("AQIDBQ==");
            IntPtr sameAsA = SecureDeviceAddressPlugin.SecureDeviceAddress_Create_Base64("AQIDBA==");
            Assert.Equal("AQIDBA==", Text(a));
            Assert.True(SecureDeviceAddressPlugin.SecureDeviceAddress_Compare(a, b) < 0);
            Assert.True(SecureDeviceAddressPlugin.SecureDeviceAddress_Compare(b, a) > 0);
            Assert.Equal(0, SecureDeviceAddressPlugin.SecureDeviceAddress_Compare(a, sameAsA));

            IntPtr local = SecureDeviceAddressPlugin.SecureDeviceAddress_Create();
            // The local address survives a round trip through its own string form.
            Assert.Equal(0, SecureDeviceAddressPlugin.SecureDeviceAddress_Compare(local, SecureDeviceAddressPlugin.SecureDeviceAddress_Create_Base64(Text(local))));

            // Text that is not valid base64, text with misplaced padding, and empty input all
            // produce a zero pointer instead of an address.
            Assert.Equal(IntPtr.Zero, SecureDeviceAddressPlugin.SecureDeviceAddress_Create_Base64("not base64!"));
            Assert.Equal(IntPtr.Zero, SecureDeviceAddressPlugin.SecureDeviceAddress_Create_Base64("AQ=I"));
            Assert.Equal(IntPtr.Zero, SecureDeviceAddressPlugin.SecureDeviceAddress_Create_Base64(""));
            Assert.Equal(IntPtr.Zero, SecureDeviceAddressPlugin.SecureDeviceAddress_Create_DedicatedServerAddress(""));
        }

        [Fact]
        public void TemplatesMakeAssociationsWithHostNames()
        {
            var templates = new SecureDeviceAssociationTemplateList(SecureDeviceAssociationTemplatePlugin.SecureDeviceAssociationTemplate_Templates());
            // Exactly two templates exist, listed in the order GameTraffic, ServerTraffic.
            Assert.Equal(2, templates.Length);
            Assert.Equal("GameTraffic", Native.Text(SecureDeviceAssociationTemplatePlugin.SecureDeviceAssociationTemplate_Name(templates[0].GetNativePtr())));
            Assert.Equal("ServerTraffic", Native.Text(SecureDeviceAssociationTemplatePlugin.SecureDeviceAssociationTemplate_Name(templates[1].GetNativePtr())));

            IntPtr server = SecureDeviceAssociationTemplatePlugin.SecureDeviceAssociationTemplate_GetTemplateByName("ServerTraffic");
            // Lookup by name returns the same pointer as the list entry, not a new object.
            Assert.Equal(templates[1].GetNativePtr(), server);
            Assert.Equal(IntPtr.Zero, SecureDeviceAssociationTemplatePlugin.SecureDeviceAssociationTemplate_GetTemplateByName("NoSuchTemplate"));
            // The server template needs no multiplayer session. It accepts TCP on ports 4000 to
            // 4010.
            Assert.Equal((uint)MultiplayerSessionRequirement.None, SecureDeviceAssociationTemplatePlugin.SecureDeviceAssociationTemplate_MultiplayerSessionRequirement(server));
            IntPtr acceptor = SecureDeviceAssociationTemplatePlugin.SecureDeviceAssociationTemplate_AcceptorSocketDescription(server);
            Assert.Equal(4000u, SecureDeviceSocketDescriptionPlugin.SecureDeviceSocketDescription_BoundPortRangeLower(acceptor));
            Assert.Equal(4010u, SecureDeviceSocketDescriptionPlugin.SecureDeviceSocketDescription_BoundPortRangeUpper(acceptor));
            Assert.Equal((uint)SecureIpProtocol.Tcp, SecureDeviceSocketDescriptionPlugin.SecureDeviceSocketDescription_IpProtocol(acceptor));

            var tunnel = Associate("ServerTraffic", SecureDeviceAddressPlugin.SecureDeviceAddress_Create_DedicatedServerAddress("Match.Server.Test"));
            // An association to a dedicated server is Ready at once, and its remote port is 4000,
            // the lower end of the acceptor range.
            Assert.Equal((uint)SecureTunnelState.Ready, SecureDeviceAssociationPlugin.SecureDeviceAssociation_State(tunnel.GetNativePtr()));
            Assert.Equal("4000", Native.Text(SecureDeviceAssociationPlugin.SecureDeviceAssociation_RemotePort(tunnel.GetNativePtr())));
            // The raw host name keeps the case it was given, while the canonical name is
            // lower-cased.
            Assert.Equal("Match.Server.Test", tunnel.RemoteHostName.RawName);
            Assert.Equal("match.server.test", tunnel.RemoteHostName.CanonicalName);
            Assert.Equal(HostNameType.DomainName, tunnel.RemoteHostName.Type);
            // The local host name matches what Dns.GetHostName reports for this machine.
            Assert.Equal(Dns.GetHostName(), tunnel.LocalHostName.RawName);
            Native.Released(tunnel.LocalHostName);

            // Literal IPv4 and IPv6 text gives the matching host-name types. A base64-created
            // address uses its own base64 text as the raw name.
            Assert.Equal(HostNameType.Ipv4, Associate("GameTraffic", SecureDeviceAddressPlugin.SecureDeviceAddress_Create_DedicatedServerAddress("127.0.0.1")).RemoteHostName.Type);
            Assert.Equal(HostNameType.Ipv6, Associate("GameTraffic", SecureDeviceAddressPlugin.SecureDeviceAddress_Create_DedicatedServerAddress("::1")).RemoteHostName.Type);
            Assert.Equal("AQIDBA==", Associate("GameTraffic", SecureDeviceAddressPlugin.SecureDeviceAddress_Create_Base64("AQIDBA==")).RemoteHostName.RawName);
        }

        [Fact]
        public void EndPointSerializesAndIsRebuiltFromItsSocketAddress()
        {
            var tunnel = Associate("GameTraffic", SecureDeviceAddressPlugin.SecureDeviceAddress_Create_Base64("AQIDBA=="));
            var endPoint = XboxOneEndPoint.Create(tunnel);
            SocketAddress serialized = endPoint.Serialize();
            // The serialized form uses AddressFamily.Unspecified, and Create expects that family
            // back.
            Assert.Equal(AddressFamily.Unspecified, serialized.Family);

            SocketAddress again = endPoint.Create(serialized).Serialize();
            // Rebuilding from the serialized bytes and serializing again yields an equal
            // SocketAddress, since SocketAddress equality compares family, size and every byte.
            Assert.Equal(serialized, again);
        }

        [Fact]
        public void EndPointRefusesWhatIsNotItsOwn()
        {
            Assert.Throws<ArgumentNullException>(() => XboxOneEndPoint.Create(null));
            // A default-constructed SecureTunnel is rejected with ArgumentException, unlike the
            // ArgumentNullException thrown for null.
            Assert.Throws<ArgumentException>(() => XboxOneEndPoint.Create(new SecureTunnel()));
            var endPoint = XboxOneEndPoint.Create(Associate("GameTraffic", SecureDeviceAddressPlugin.SecureDeviceAddress_Create()));
            SocketAddress good = endPoint.Serialize();

            Assert.Throws<ArgumentNullException>(() => endPoint.Create((SocketAddress)null));
            // Create rejects a SocketAddress with the right size but the InterNetwork family, and
            // also one with the right family that is two bytes too long.
            Assert.Throws<ArgumentException>(() => endPoint.Create(new SocketAddress(AddressFamily.InterNetwork, good.Size)));
            Assert.Throws<ArgumentException>(() => endPoint.Create(new SocketAddress(AddressFamily.Unspecified, good.Size + 2)));

            var wrongSignature = endPoint.Serialize();
            // Changing the byte at index 3 is enough for Create to reject the address.
            wrongSignature[3] = 0;
            Assert.Throws<ArgumentException>(() => endPoint.Create(wrongSignature));

            var zeroPointer = endPoint.Serialize();
            // Zeroing every byte from index 6 to the end makes Create reject the address too.
            for (int i = 6; i < zeroPointer.Size; i++)
                zeroPointer[i] = 0;
            Assert.Throws<ArgumentException>(() => endPoint.Create(zeroPointer));
        }
    }
}
