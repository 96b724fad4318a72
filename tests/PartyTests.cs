/*
 * Drives the party, party-chat and party-config plugins directly, in the way a game would, against
 * a single party that every test shares. The constructor and Dispose both empty that party, so
 * each test starts with no party and leaves none behind. Add, View and Names wrap plugin calls
 * through Native.Action and Native.Object, which supply the callback and return its result code
 * and handle. Listeners are registered with delegates that collect events into lists, and each
 * test unregisters them before it ends. The config settings are not reset by Leave, so they keep
 * whatever value was set last.
 */
using System;
using System.Collections.Generic;
using Multiplayer;
using UnityAOT;
using Xunit;

namespace Multiplayer.Tests
{
    public class PartyTests : IDisposable
    {
        public PartyTests()
        {
            Leave();
        }

        public void Dispose()
        {
            Leave();
        }

        // Every local user leaves, so that the console has no party.
        static void Leave()
        {
            // Loops until the party id reads zero. Each pass removes every member listed in the
            // current view. Member ids must be numeric text, because int.Parse throws on anything
            // else.
            while (PartyPlugin.Party_GetPartyId() != IntPtr.Zero)
            {
                var view = new PartyView(Native.Object(cb => PartyPlugin.Party_GetPartyViewAsync(cb, IntPtr.Zero)).Handle);
                var ids = new int[view.Members.Length];
                for (int i = 0; i < ids.Length; i++)
                    ids[i] = int.Parse(view.Members[i].XboxUserId);
                Native.Action(cb => PartyPlugin.Party_RemoveLocalUsersAsync(ids, (uint)ids.Length, cb, IntPtr.Zero));
            }
        }

        /// <summary>
        /// The first user is the acting user and the whole array is added, so at least one id is
        /// required. Returns the callback's result code, which is 0 on success.
        /// </summary>
        static uint Add(params int[] users)
        {
            return Native.Action(cb => PartyPlugin.Party_AddLocalUsersAsync(users[0], users, users.Length, cb, IntPtr.Zero)).Result;
        }

        static PartyView View()
        {
            return new PartyView(Native.Object(cb => PartyPlugin.Party_GetPartyViewAsync(cb, IntPtr.Zero)).Handle);
        }

        /// <summary>
        /// Formats a session reference as "name@template", for example "party-game@coop", so one
        /// string comparison checks both fields.
        /// </summary>
        static string Names(WindowsMultiplayerSessionReference reference)
        {
            IntPtr p = reference.GetNativePtr();
            return Native.Text(WindowsMultiplayerSessionReferencePlugin.WindowsMultiplayerSessionReference_SessionName(p)) + "@" +
                Native.Text(WindowsMultiplayerSessionReferencePlugin.WindowsMultiplayerSessionReference_SessionTemplateName(p));
        }

        [Fact]
        public void LocalUsersFormAPartyAndInviteOthers()
        {
            // Roster events pile up in order. For this test, index 0 is the add, 1 the invite, 2
            // the removal and 3 the join.
            var events = new List<PartyRosterChangedEventArgs>();
            ObjectResultCallback onRoster = (result, args, userData) => events.Add(new PartyRosterChangedEventArgs(args));
            PartyPlugin.Party_RegisterForPartyRosterChanged(onRoster, IntPtr.Zero);

            // Adding two users in one call raises a single roster event that lists both, in the
            // order given.
            Assert.Equal(0u, Add(1, 2));
            Assert.Single(events);
            Assert.Equal(2, events[0].AddedMembers.Length);
            Assert.Equal("2", events[0].AddedMembers[1]);
            Assert.Equal(2, events[0].PartyView.Members.Length);

            var view = View();
            Assert.Equal(2, view.Members.Length);
            Assert.Equal("1", view.Members[0].XboxUserId);
            Assert.True(view.Members[0].IsLocal);
            // Join times are UTC and must be recent.
            Assert.True(view.Members[0].JoinTime > DateTime.UtcNow.AddMinutes(-5));
            // Both local users sit on this console, so they form one device group.
            Assert.Equal(1, view.MembersGroupedByDevice.Length);
            Assert.Equal(2, view.MembersGroupedByDevice[0].Members.Length);
            Assert.Null(view.GameSession);

            // An invited user is added as a reserved member, not a full member.
            Assert.Equal(0u, Native.Action(cb => PartyPlugin.Party_InviteToPartyAsync(1, new[] { "9" }, 1, cb, IntPtr.Zero)).Result);
            Assert.Equal("9", events[1].AddedReservedMembers[0]);
            Assert.Equal("9", View().ReservedMembers[0]);

            Assert.Equal(0u, Native.Action(cb => PartyPlugin.Party_RemoveLocalUsersAsync(new[] { 2 }, 1, cb, IntPtr.Zero)).Result);
            Assert.Equal("2", events[2].RemovedMembers[0]);
            // Removing a local user leaves the reserved list untouched.
            Assert.Equal(0, events[2].RemovedReservedMembers.Length);

            var states = new List<PartyStateChangedEventArgs>();
            ObjectResultCallback onState = (result, args, userData) => states.Add(new PartyStateChangedEventArgs(args));
            PartyPlugin.Party_RegisterForPartyStateChanged(onState, IntPtr.Zero);
            // Setting joinability raises a state-changed event whose view already shows the new
            // value.
            PartyPlugin.Party_SetJoinability(SessionJoinability.JoinableByFriends);
            Assert.Equal(SessionJoinability.JoinableByFriends, PartyPlugin.Party_GetJoinability());
            Assert.Equal(SessionJoinability.JoinableByFriends, states[0].PartyView.Joinability);
            // Puts joinability back to InviteOnly so it does not carry over into later calls.
            PartyPlugin.Party_SetJoinability(SessionJoinability.InviteOnly);

            string partyId = Native.Text(PartyPlugin.Party_GetPartyId());
            // Asks about users 1, 9 and 5. The single association returned is this party, and it
            // lists only the queried ids linked to it: "1" and "9", but not "5".
            var found = Native.Object(cb => PartyPlugin.Party_GetUserPartyAssociationsAsync(1, new[] { "1", "9", "5" }, 3, cb, IntPtr.Zero));
            Assert.Equal(1u, UserPartyAssociationListPlugin.UserPartyAssociationList_Length(found.Handle));
            var association = new UserPartyAssociation(UserPartyAssociationListPlugin.UserPartyAssociationList_GetAt(found.Handle, 0));
            Assert.Equal(partyId, association.PartyId);
            Assert.Equal(2, association.QueriedXboxUserIds.Length);
            Assert.Equal("9", association.QueriedXboxUserIds[1]);

            // Joining by id turns reserved user 9 into a member, and one roster event reports both
            // changes.
            Assert.Equal(0u, Native.Action(cb => PartyPlugin.Party_JoinPartyByIdAsync(9, partyId, cb, IntPtr.Zero)).Result);
            Assert.Equal("9", events[3].AddedMembers[0]);
            Assert.Equal("9", events[3].RemovedReservedMembers[0]);

            PartyPlugin.Party_UnRegisterForPartyRosterChanged(onRoster);
            PartyPlugin.Party_UnRegisterForPartyStateChanged(onState);
            // With both listeners gone, adding user 3 raises no new roster event, so the count
            // stays at 4.
            Add(3);
            Assert.Equal(4, events.Count);
            Native.Released(view, view.Members[0], view.MembersGroupedByDevice[0], events[0], states[0], association);
            // Keeps both delegates reachable until after they are unregistered, so the garbage
            // collector cannot reclaim them while the plugin may still call them.
            GC.KeepAlive(onRoster);
            GC.KeepAlive(onState);
        }

        [Fact]
        public void GameAndMatchSessionsReachTheirListeners()
        {
            // These users are added before the listeners exist, so the event lists start empty.
            Add(1, 2);
            var game = ServicesMultiplayerSessionReference.Create("party-game", "scid-party", "coop");
            var other = ServicesMultiplayerSessionReference.Create("other-game", "scid-party", "coop");
            var ready = new List<GameSessionReadyEventArgs>();
            var players = new List<GamePlayersChangedEventArgs>();
            var matches = new List<MatchStatusChangedEventArgs>();
            ObjectResultCallback onReady = (r, args, u) => ready.Add(new GameSessionReadyEventArgs(args));
            ObjectResultCallback onPlayers = (r, args, u) => players.Add(new GamePlayersChangedEventArgs(args));
            ObjectResultCallback onMatch = (r, args, u) => matches.Add(new MatchStatusChangedEventArgs(args));
            PartyPlugin.Party_RegisterForGameSessionReady(onReady, IntPtr.Zero);
            PartyPlugin.Party_RegisterForGamePlayersChanged(onPlayers, IntPtr.Zero);
            PartyPlugin.Party_RegisterForMatchStatusChanged(onMatch, IntPtr.Zero);
            try
            {
                // Until a game session is registered, no game players are available.
                Assert.Equal(0, new GamePlayerList(Native.Object(cb => PartyPlugin.Party_GetAvailableGamePlayersAsync(1, cb, IntPtr.Zero)).Handle).Length);
                // Registering a game session fires both the session-ready and the players-changed
                // events for "party-game".
                Assert.Equal(0u, Native.Action(cb => PartyPlugin.Party_RegisterGameSessionAsync(1, game.GetNativePtr(), cb, IntPtr.Zero)).Result);
                Assert.Equal("party-game@coop", Names(ready[0].GameSession));
                Assert.Equal("party-game@coop", Names(players[0].GameSession));
                Assert.Equal(2, players[0].AvailablePlayers.Length);
                Assert.Equal(2, players[0].AvailablePlayersGroupedByDevice[0].Players.Length);
                Assert.Equal("party-game@coop", Names(View().GameSession));

                var available = new GamePlayerList(Native.Object(cb => PartyPlugin.Party_GetAvailableGamePlayersAsync(1, cb, IntPtr.Zero)).Handle);
                Assert.Equal("2", available[1].XboxUserId);
                // A game player's party join time is the same value the party view reports for
                // that member.
                Assert.Equal(View().Members[1].JoinTime, available[1].PartyJoinTime);
                var grouped = new GamePlayerDeviceGroupList(Native.Object(cb => PartyPlugin.Party_GetAvailableGamePlayersGroupedByDeviceAsync(1, cb, IntPtr.Zero)).Handle);
                Assert.Equal(2, grouped[0].Players.Length);

                // The compare variant succeeds only when its second session is the one currently
                // registered. "other" against itself fails; "other" against "game" succeeds and
                // switches the party to "other", as ready[1] shows.
                Assert.NotEqual(0u, Native.Action(cb => PartyPlugin.Party_RegisterGameSessionCompareAsync(1, other.GetNativePtr(), other.GetNativePtr(), cb, IntPtr.Zero)).Result);
                Assert.Equal(0u, Native.Action(cb => PartyPlugin.Party_RegisterGameSessionCompareAsync(1, other.GetNativePtr(), game.GetNativePtr(), cb, IntPtr.Zero)).Result);
                Assert.Equal("other-game@coop", Names(ready[1].GameSession));

                Assert.Equal(0u, Native.Action(cb => PartyPlugin.Party_PullReservedPlayersAsync(1, other.GetNativePtr(), cb, IntPtr.Zero)).Result);
                // Pulling reserved players into "other" raises one more players-changed event,
                // bringing the total to three.
                Assert.Equal(3, players.Count);
                // "game" is no longer the registered session, so pulling inactive players into it
                // fails.
                Assert.NotEqual(0u, Native.Action(cb => PartyPlugin.Party_PullInactivePlayersAsync(1, game.GetNativePtr(), cb, IntPtr.Zero)).Result);

                Assert.Equal(0u, Native.Action(cb => PartyPlugin.Party_RegisterMatchSessionAsync(1, game.GetNativePtr(), cb, IntPtr.Zero)).Result);
                // Registering a match session reports MatchStatus.Found, and the party view then
                // exposes that session.
                Assert.Equal(MatchStatus.Found, matches[0].GetMatchStatus);
                Assert.Equal("party-game@coop", Names(matches[0].MatchSession));
                Assert.Equal("party-game@coop", Names(View().MatchSession));
                // The compare variant fails here because "other" is not the current match session.
                Assert.NotEqual(0u, Native.Action(cb => PartyPlugin.Party_RegisterMatchSessionCompareAsync(1, other.GetNativePtr(), other.GetNativePtr(), cb, IntPtr.Zero)).Result);

                // Only the currently associated game session, now "other", can be disassociated.
                // After that the view has no game session.
                Assert.NotEqual(0u, Native.Action(cb => PartyPlugin.Party_DisassociateGameSessionAsync(1, game.GetNativePtr(), cb, IntPtr.Zero)).Result);
                Assert.Equal(0u, Native.Action(cb => PartyPlugin.Party_DisassociateGameSessionAsync(1, other.GetNativePtr(), cb, IntPtr.Zero)).Result);
                Assert.Null(View().GameSession);
                Assert.Equal(0u, Native.Action(cb => PartyPlugin.Party_SwitchPartyTitleAsync(1, cb, IntPtr.Zero)).Result);
                // User 7 was never added to the party, so the action is refused with
                // PartyActionRestricted.
                Assert.Equal((uint)PartyErrorStatus.PartyActionRestricted, Native.Action(cb => PartyPlugin.Party_RegisterGameSessionAsync(7, game.GetNativePtr(), cb, IntPtr.Zero)).Result);
            }
            finally
            {
                PartyPlugin.Party_UnRegisterForGameSessionReady(onReady);
                PartyPlugin.Party_UnRegisterForGamePlayersChanged(onPlayers);
                PartyPlugin.Party_UnRegisterForMatchStatusChanged(onMatch);
            }
        }

        [Fact]
        public void PartyChatAndSettings()
        {
            var active = new List<bool>();
            var suppressed = new List<bool>();
            var views = new List<PartyChatView>();
            GenericBoolCallback onActive = (value, u) => active.Add(value);
            GenericBoolCallback onSuppressed = (value, u) => suppressed.Add(value);
            ObjectResultCallback onView = (r, args, u) => views.Add(new PartyChatView(args));
            PartyChatPlugin.PartyChat_RegisterForIsPartyChatActiveChanged(onActive, IntPtr.Zero);
            PartyChatPlugin.PartyChat_RegisterForIsPartyChatSuppressedChanged(onSuppressed, IntPtr.Zero);
            PartyChatPlugin.PartyChat_RegisterForPartyChatViewChanged(onView, IntPtr.Zero);
            try
            {
                // With no party, party chat is inactive.
                Assert.False(PartyChatPlugin.PartyChat_IsPartyChatActive());
                // Forming a two-user party activates chat and raises both the active-changed and
                // view-changed events.
                Add(1, 2);
                Assert.True(PartyChatPlugin.PartyChat_IsPartyChatActive());
                Assert.Equal(new[] { true }, active);
                Assert.Equal(2, views[0].Members.Length);

                // Suppressing chat makes it inactive and raises both events. Lifting suppression
                // makes it active again, which appends true to the active list.
                PartyChatPlugin.PartyChat_SetIsPartyChatSuppressed(true);
                Assert.True(PartyChatPlugin.PartyChat_GetIsPartyChatSuppressed());
                Assert.False(PartyChatPlugin.PartyChat_IsPartyChatActive());
                Assert.Equal(new[] { true }, suppressed);
                Assert.Equal(new[] { true, false }, active);
                PartyChatPlugin.PartyChat_SetIsPartyChatSuppressed(false);
                Assert.Equal(new[] { true, false, true }, active);

                var view = new PartyChatView(Native.Object(cb => PartyChatPlugin.PartyChat_GetPartyChatViewAsync(cb, IntPtr.Zero)).Handle);
                Assert.Equal(2, view.Members.Length);
                Assert.Equal("2", view.Members[1].XboxUserId);
                Assert.True(view.Members[1].IsLocal);
                Native.Released(view, view.Members[1]);
            }
            finally
            {
                PartyChatPlugin.PartyChat_UnRegisterForIsPartyChatActiveChanged(onActive);
                PartyChatPlugin.PartyChat_UnRegisterForIsPartyChatSuppressedChanged(onSuppressed);
                PartyChatPlugin.PartyChat_UnRegisterForPartyChatViewChanged(onView);
            }

            // The toast flag and the toast mode are set and read separately; clearing the flag
            // afterwards is checked on its own.
            PartyConfigPlugin.PartyConfig_SetSuppressGameSessionReadyToast(true);
            PartyConfigPlugin.PartyConfig_SetSuppressGameSessionReadyToastMode(SuppressGameSessionReadyToastMode.Always);
            Assert.True(PartyConfigPlugin.PartyConfig_GetSuppressGameSessionReadyToast());
            Assert.Equal(SuppressGameSessionReadyToastMode.Always, PartyConfigPlugin.PartyConfig_GetSuppressGameSessionReadyToastMode());
            PartyConfigPlugin.PartyConfig_SetSuppressGameSessionReadyToast(false);
            Assert.False(PartyConfigPlugin.PartyConfig_GetSuppressGameSessionReadyToast());
        }

        [Fact]
        public void WithoutAPartyOrMembershipCallsFail()
        {
            // The constructor guarantees there is no party at this point.
            Assert.Equal(IntPtr.Zero, PartyPlugin.Party_GetPartyId());
            // With no party, the view call fails with EmptyParty and returns a zero handle. The
            // chat view and invite calls fail the same way.
            var noParty = Native.Object(cb => PartyPlugin.Party_GetPartyViewAsync(cb, IntPtr.Zero));
            Assert.Equal((uint)PartyErrorStatus.EmptyParty, noParty.Result);
            Assert.Equal(IntPtr.Zero, noParty.Handle);
            Assert.Equal((uint)PartyErrorStatus.EmptyParty, Native.Object(cb => PartyChatPlugin.PartyChat_GetPartyChatViewAsync(cb, IntPtr.Zero)).Result);
            Assert.Equal((uint)PartyErrorStatus.EmptyParty, Native.Action(cb => PartyPlugin.Party_InviteToPartyAsync(1, new[] { "9" }, 1, cb, IntPtr.Zero)).Result);

            // Adding user 1 creates a party, so the following failures come from bad ids or
            // membership rather than from a missing party.
            Add(1);
            Assert.NotEqual(0u, Native.Action(cb => PartyPlugin.Party_JoinPartyByIdAsync(2, "no-such-party", cb, IntPtr.Zero)).Result);
            Assert.NotEqual(0u, Native.Object(cb => PartyPlugin.Party_GetPartyViewByPartyIdAsync(1, "no-such-party", cb, IntPtr.Zero)).Result);
            // User 2 was never added, so removing it fails and the party keeps its single member.
            Assert.NotEqual(0u, Native.Action(cb => PartyPlugin.Party_RemoveLocalUsersAsync(new[] { 2 }, 1, cb, IntPtr.Zero)).Result);
            Assert.Equal(1, View().Members.Length);
            // A null user array with a count of 0 stops the call from starting, so Started is
            // false.
            Assert.False(Native.Action(cb => PartyPlugin.Party_AddLocalUsersAsync(1, null, 0, cb, IntPtr.Zero)).Started);
        }
    }
}
