/*
 * Checks that a session reference built from a session name, a service configuration id and a
 * template name becomes a URI path and parses back into an equal value. Equality is checked under
 * ==, Equals, != and GetHashCode. The reference is also converted to a Windows reference whose
 * three fields read back unchanged.
 */
using Multiplayer;
using Xunit;

// The stand-in keeps one console's state (one party, one game chat), so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Multiplayer.Tests
{
    public class SessionReferenceTests
    {
        [Fact]
        public void ReferenceRoundTripsThroughItsUriPath()
        {
            var reference = ServicesMultiplayerSessionReference.Create("lobby", "scid-1", "quick");
            string path = reference.ToUriPath();
            Assert.Equal("/serviceconfigs/scid-1/sessionTemplates/quick/sessions/lobby", path);

            var parsed = ServicesMultiplayerSessionReference.ParseFromUriPath(path);
            Assert.True(parsed == reference);
            Assert.True(parsed.Equals((object)reference));
            Assert.Equal(reference.GetHashCode(), parsed.GetHashCode());
            Assert.False(parsed != reference);
            Assert.True(ServicesMultiplayerSessionReference.Create("other", "scid-1", "quick") != reference);

            // A path without the sessionTemplates segment does not parse, and ParseFromUriPath
            // returns null rather than throwing.
            Assert.Null(ServicesMultiplayerSessionReference.ParseFromUriPath("/serviceconfigs/scid-1/sessions/lobby"));

            var windows = reference.ToWindowsMultiplayerSessionReference();
            // Each field is read through the Windows plugin's native accessor on the converted
            // object's pointer, then turned into a managed string by Native.Text.
            Assert.Equal("lobby", Native.Text(WindowsMultiplayerSessionReferencePlugin.WindowsMultiplayerSessionReference_SessionName(windows.GetNativePtr())));
            Assert.Equal("scid-1", Native.Text(WindowsMultiplayerSessionReferencePlugin.WindowsMultiplayerSessionReference_ServiceConfigurationId(windows.GetNativePtr())));
            Assert.Equal("quick", Native.Text(WindowsMultiplayerSessionReferencePlugin.WindowsMultiplayerSessionReference_SessionTemplateName(windows.GetNativePtr())));
        }
    }
}
