/*
 * Drives the multiplayer service manager plugin through its native entry points to check session
 * writes, queries, activities, invites and change notifications. Asynchronous calls go through
 * Native.Object or Native.Action, whose lambda passes the plugin a callback and which return an
 * outcome. The tests treat a Result of zero as success and read the returned native object from
 * Handle. The helpers fetch a user's current session copy, write it in a given mode and collect
 * references from a query result. Each test uses its own session names, so sessions written by one
 * test do not meet those of another.
 */
using System;
using System.Collections.Generic;
using Multiplayer;
using UnityAOT;
using UnityPlugin;
using Xunit;
using Plugin = Multiplayer.MultiplayerServiceManagerPlugin;

namespace Multiplayer.Tests
{
    public class SessionTests
    {
        /// <summary>
        /// Fetches the user's current copy of the session named by the reference and returns only
        /// its native handle; the outcome's Result is not checked here.
        /// </summary>
        static IntPtr CurrentSession(int userId, ServicesMultiplayerSessionReference reference)
        {
            return Native.Object(cb => Plugin.MultiplayerServiceManager_GetCurrentSessionAsync(userId, reference.GetNativePtr(), cb, IntPtr.Zero)).Handle;
        }

        /// <summary>
        /// Unlike Write, a refused TryWrite is reported through the wrapped result's Succeeded and
        /// Status, and it can still carry the current Session, as
        /// WriteModesRefuseWhatTheyDoNotAllow checks.
        /// </summary>
        static WriteSessionResult TryWrite(int userId, IntPtr session, MultiplayerSessionWriteMode mode)
        {
            return new WriteSessionResult(Native.Object(cb => Plugin.MultiplayerServiceManager_TryWriteSessionAsync(userId, session, mode, null, cb, IntPtr.Zero)).Handle);
        }

        /// <summary>
        /// Returns the raw outcome, so callers read success from Result and the written session
        /// from Handle.
        /// </summary>
        static Native.Outcome Write(int userId, IntPtr session, MultiplayerSessionWriteMode mode)
        {
            return Native.Object(cb => Plugin.MultiplayerServiceManager_WriteSessionAsync(userId, session, mode, null, cb, IntPtr.Zero));
        }

        /// <summary>
        /// Walks the session-states list by index from zero to its Length and wraps each entry's
        /// reference, so the list keeps the order the query returned; an empty query gives an empty
        /// list.
        /// </summary>
        static List<ServicesMultiplayerSessionReference> References(Native.Outcome found)
        {
            var result = new List<ServicesMultiplayerSessionReference>();
            uint length = MultiplayerSessionStatesListPlugin.MultiplayerSessionStatesList_Length(found.Handle);
            for (uint i = 0; i < length; i++)
            {
                IntPtr states = MultiplayerSessionStatesListPlugin.MultiplayerSessionStatesList_GetAt(found.Handle, i);
                result.Add(new ServicesMultiplayerSessionReference(MultiplayerSessionStatesPlugin.MultiplayerSessionStates_SessionReference(states)));
            }
            return result;
        }

        [Fact]
        public void TwoUsersWriteOneSession()
        {
            var reference = ServicesMultiplayerSessionReference.Create("write-job", "scid-write", "coop");
            // User 1 creates the session from its own copy, so it is the only member and later the
            // sole initiator.
            var created = TryWrite(1, CurrentSession(1, reference), MultiplayerSessionWriteMode.CreateNew);
            Assert.True(created.Succeeded);
            Assert.Equal(WriteSessionStatus.Created, created.Status);
            Assert.Equal("created", created.Details);
            Assert.Equal(1, created.Session.Members.Length);

            // User 2 writes its own copy of the existing session, which brings the member count to
            // two; UpdateExisting depends on the create above having succeeded.
            var written = Write(2, CurrentSession(2, reference), MultiplayerSessionWriteMode.UpdateExisting);
            Assert.Equal(0u, written.Result);
            var session = new MultiplayerSession(written.Handle);
            Assert.Equal(2, session.Members.Length);
            // These assertions fix the member order and the first encounter entry of each member,
            // so changing how members are ordered breaks them.
            Assert.Equal("1", session.Members[1].Encounters[0]);
            Assert.Equal("2", session.Members[0].Encounters[0]);
            Assert.Equal(1, session.Members[1].MemberMeasurements.Length);
            Assert.Equal(0, session.Members[1].Groups.Length);
            // Each of the two members yields a host candidate, and the two candidates must differ.
            Assert.Equal(2, session.HostCandidates.Length);
            Assert.NotEqual(session.HostCandidates[0], session.HostCandidates[1]);
            // Only user 1, who created the session, counts as an initiator; user 2 joining
            // afterwards adds none.
            Assert.Equal(1, session.SessionConstants.InitiatorXboxUserIds.Length);
            Assert.Equal("1", session.SessionConstants.InitiatorXboxUserIds[0]);
        }

        [Fact]
        public void WriteModesRefuseWhatTheyDoNotAllow()
        {
            var reference = ServicesMultiplayerSessionReference.Create("write-rules", "scid-write", "coop");
            // UpdateExisting on a session that was never written is refused as NotFound, with no
            // session attached.
            var missing = TryWrite(1, CurrentSession(1, reference), MultiplayerSessionWriteMode.UpdateExisting);
            Assert.False(missing.Succeeded);
            Assert.Equal(WriteSessionStatus.NotFound, missing.Status);
            Assert.Null(missing.Session);

            // This copy is fetched before the session exists; UpdateOrCreateNew still accepts it
            // and creates the session.
            IntPtr stale = CurrentSession(1, reference);
            Assert.Equal(0u, Write(1, stale, MultiplayerSessionWriteMode.UpdateOrCreateNew).Result);
            // CreateNew on the now existing session is a Conflict that still returns the session,
            // while the plain Write reports the same refusal only as a non-zero Result.
            var again = TryWrite(1, CurrentSession(1, reference), MultiplayerSessionWriteMode.CreateNew);
            Assert.Equal(WriteSessionStatus.Conflict, again.Status);
            Assert.NotNull(again.Session);
            Assert.NotEqual(0u, Write(1, CurrentSession(1, reference), MultiplayerSessionWriteMode.CreateNew).Result);

            // The copy in first is taken before user 2's synchronized write. When user 1 writes it
            // back under SynchronizedUpdate, the session has moved on and the result is Conflict.
            // Refetching gives a current copy, and the next write succeeds as Updated.
            IntPtr first = CurrentSession(1, reference);
            Assert.Equal(WriteSessionStatus.Updated, TryWrite(2, CurrentSession(2, reference), MultiplayerSessionWriteMode.SynchronizedUpdate).Status);
            var conflict = TryWrite(1, first, MultiplayerSessionWriteMode.SynchronizedUpdate);
            Assert.False(conflict.Succeeded);
            Assert.Equal(WriteSessionStatus.Conflict, conflict.Status);
            Assert.Equal(WriteSessionStatus.Updated, TryWrite(1, CurrentSession(1, reference), MultiplayerSessionWriteMode.SynchronizedUpdate).Status);
        }

        [Fact]
        public void SessionsAreFoundByTemplateMemberAndUsers()
        {
            var alpha = ServicesMultiplayerSessionReference.Create("query-a", "scid-query", "alpha");
            var beta = ServicesMultiplayerSessionReference.Create("query-b", "scid-query", "beta");
            // Users 3 and 4 each create one session under a different template in the same service
            // configuration, so the queries below have two sessions to tell apart.
            Write(3, CurrentSession(3, alpha), MultiplayerSessionWriteMode.CreateNew);
            Write(4, CurrentSession(4, beta), MultiplayerSessionWriteMode.CreateNew);

            // Filtering by template alpha returns only alpha; the null member and keyword filters
            // do not narrow it, and 10 is the entry limit.
            var byTemplate = Native.Object(cb => Plugin.MultiplayerServiceManager_GetSessionsAsync(3, "scid-query", "alpha", null, null, MultiplayerSessionVisibility.Any, 0, false, false, false, 10, cb, IntPtr.Zero));
            Assert.Equal(new[] { alpha }, References(byTemplate));
            // The single entry describes alpha: one accepted member, user 3, a non-zero start time
            // and no keywords.
            IntPtr states = MultiplayerSessionStatesListPlugin.MultiplayerSessionStatesList_GetAt(byTemplate.Handle, 0);
            Assert.Equal(1u, MultiplayerSessionStatesPlugin.MultiplayerSessionStates_AcceptedMemberCount(states));
            Assert.Equal("3", Native.Text(MultiplayerSessionStatesPlugin.MultiplayerSessionStates_XboxUserId(states)));
            Assert.NotEqual(0ul, MultiplayerSessionStatesPlugin.MultiplayerSessionStates_StartTime(states));
            Assert.Equal(0, new KeywordsList(MultiplayerSessionStatesPlugin.MultiplayerSessionStates_Keywords(states)).Length);

            // Filtering by member "4" finds the session user 4 created, beta.
            var byMember = Native.Object(cb => Plugin.MultiplayerServiceManager_GetSessionsAsync(3, "scid-query", null, "4", null, MultiplayerSessionVisibility.Any, 0, false, false, false, 10, cb, IntPtr.Zero));
            Assert.Equal(new[] { beta }, References(byMember));

            // Asking for users 3 and 4 (the array and its count, 2) returns both sessions as alpha
            // then beta; lowering the limit from 10 to 1 cuts the list to one entry.
            var byUsers = Native.Object(cb => Plugin.MultiplayerServiceManager_GetSessionsForUsersFilterAsync(3, "scid-query", null, new[] { "3", "4" }, 2, null, MultiplayerSessionVisibility.Any, 0, false, false, false, 10, cb, IntPtr.Zero));
            Assert.Equal(new[] { alpha, beta }, References(byUsers));
            var limited = Native.Object(cb => Plugin.MultiplayerServiceManager_GetSessionsForUsersFilterAsync(3, "scid-query", null, new[] { "3", "4" }, 2, null, MultiplayerSessionVisibility.Any, 0, false, false, false, 1, cb, IntPtr.Zero));
            Assert.Single(References(limited));
            // Neither session was written with the keyword ranked, so that filter returns nothing.
            var byKeyword = Native.Object(cb => Plugin.MultiplayerServiceManager_GetSessionsAsync(3, "scid-query", null, null, "ranked", MultiplayerSessionVisibility.Any, 0, false, false, false, 10, cb, IntPtr.Zero));
            Assert.Empty(References(byKeyword));
        }

        [Fact]
        public void ActivitiesAndInvitesLeadBackToTheSession()
        {
            var reference = ServicesMultiplayerSessionReference.Create("activity", "scid-activity", "coop");
            // Setting an activity fails with a non-zero Result before the session exists. Once
            // user 5 creates it and user 6 joins, both can set it.
            Assert.NotEqual(0u, Native.Action(cb => Plugin.MultiplayerServiceManager_SetActivityAsync(5, reference.GetNativePtr(), cb, IntPtr.Zero)).Result);
            Write(5, CurrentSession(5, reference), MultiplayerSessionWriteMode.CreateNew);
            Write(6, CurrentSession(6, reference), MultiplayerSessionWriteMode.UpdateExisting);
            Assert.Equal(0u, Native.Action(cb => Plugin.MultiplayerServiceManager_SetActivityAsync(5, reference.GetNativePtr(), cb, IntPtr.Zero)).Result);
            Assert.Equal(0u, Native.Action(cb => Plugin.MultiplayerServiceManager_SetActivityAsync(6, reference.GetNativePtr(), cb, IntPtr.Zero)).Result);

            // The query for users 5 and 6 returns two activities, the first owned by user 5 and
            // pointing at the two-member session. Its handle id is kept for a lookup after the
            // activity is cleared.
            var found = Native.Object(cb => Plugin.MultiplayerServiceManager_GetActivitiesForUsersAsync(5, "scid-activity", new[] { "5", "6" }, 2, cb, IntPtr.Zero));
            var activities = new MultiplayerActivityDetailsList(found.Handle);
            Assert.Equal(2, activities.Length);
            IntPtr first = activities[0].GetNativePtr();
            Assert.Equal("5", Native.Text(MultiplayerActivityDetailsPlugin.MultiplayerActivityDetails_OwnerXboxUserId(first)));
            Assert.Equal(2u, MultiplayerActivityDetailsPlugin.MultiplayerActivityDetails_MembersCount(first));
            Assert.True(new ServicesMultiplayerSessionReference(MultiplayerActivityDetailsPlugin.MultiplayerActivityDetails_SessionReference(first)) == reference);
            string activityHandle = Native.Text(MultiplayerActivityDetailsPlugin.MultiplayerActivityDetails_HandleId(first));

            // The People social group query for user 5 returns exactly one activity.
            var others = Native.Object(cb => Plugin.MultiplayerServiceManager_GetActivitiesForSocialGroupAsync(5, "scid-activity", "5", SocialGroupType.People, cb, IntPtr.Zero));
            Assert.Equal(1, new MultiplayerActivityDetailsList(others.Handle).Length);

            // Clearing user 5's activity in this service configuration leaves one of the two
            // activities.
            Assert.Equal(0u, Native.Action(cb => Plugin.MultiplayerServiceManager_ClearActivityAsync(5, "scid-activity", cb, IntPtr.Zero)).Result);
            found = Native.Object(cb => Plugin.MultiplayerServiceManager_GetActivitiesForUsersAsync(5, "scid-activity", new[] { "5", "6" }, 2, cb, IntPtr.Zero));
            Assert.Equal(1, new MultiplayerActivityDetailsList(found.Handle).Length);

            // Inviting users 7 and 8 yields one invitation handle per invitee, and the two handles
            // differ.
            var sent = Native.Object(cb => Plugin.MultiplayerServiceManager_SendInvitesAsync(5, reference.GetNativePtr(), new[] { "7", "8" }, 2, 0, null, null, cb, IntPtr.Zero));
            var invites = new InvitationHandleIdList(sent.Handle);
            Assert.Equal(2, invites.Length);
            Assert.NotEqual(invites[0], invites[1]);
            // Both the second invitation handle and the activity handle saved before clearing lead
            // user 7, who is not a member, to the same two-member session.
            foreach (string handle in new[] { invites[1], activityHandle })
            {
                var byHandle = Native.Object(cb => Plugin.MultiplayerServiceManager_GetCurrentSessionByHandleAsync(7, handle, cb, IntPtr.Zero));
                Assert.Equal(2, new MultiplayerSession(byHandle.Handle).Members.Length);
            }
            // An unknown handle and an empty invitee list both fail with a non-zero Result, while
            // showing the invite UI for user 5 succeeds.
            Assert.NotEqual(0u, Native.Object(cb => Plugin.MultiplayerServiceManager_GetCurrentSessionByHandleAsync(7, "no-such-handle", cb, IntPtr.Zero)).Result);
            Assert.NotEqual(0u, Native.Object(cb => Plugin.MultiplayerServiceManager_SendInvitesAsync(5, reference.GetNativePtr(), new string[0], 0, 0, null, null, cb, IntPtr.Zero)).Result);
            Assert.Equal(0u, Native.Action(cb => Plugin.MultiplayerServiceManager_ShowSendGameInvitesAsync(5, reference.GetNativePtr(), null, null, cb, IntPtr.Zero)).Result);
        }

        [Fact]
        public void WritesReachSubscribedUsersUntilTheyUnregister()
        {
            // The handlers record every change event and count subscription losses; each
            // lost-event argument is wrapped and disposed at once.
            var changes = new List<MultiplayerSessionChangeEventArgs>();
            int lost = 0;
            ObjectResultCallback changed = (result, args, userData) => changes.Add(new MultiplayerSessionChangeEventArgs(args));
            ObjectResultCallback subscriptionLost = (result, args, userData) => { new MultiplayerSubscriptionLostEventArgs(args).Dispose(); lost++; };
            // Both registrations for user 9 return non-zero tokens that differ from each other,
            // and unregistering takes these tokens back.
            long changedToken = RTAMultiplayerPlugin.RTAMultiplayer_RegisterForMultiplayerSessionChangedCallback(9, changed, IntPtr.Zero);
            long lostToken = RTAMultiplayerPlugin.RTAMultiplayer_RegisterMultiplayerSubscriptionsLostCallback(9, subscriptionLost, IntPtr.Zero);
            Assert.NotEqual(0, changedToken);
            Assert.NotEqual(changedToken, lostToken);

            var reference = ServicesMultiplayerSessionReference.Create("notified", "scid-rta", "coop");
            // While subscriptions are off, a write raises no change callback, even though a
            // handler is registered.
            Write(9, CurrentSession(9, reference), MultiplayerSessionWriteMode.CreateNew);
            Assert.Empty(changes);

            // With subscriptions enabled, the next write raises exactly one change. It is numbered
            // 2, since the session has been written twice by then, and it carries a non-empty
            // branch and this session's reference.
            Assert.True(RTAMultiplayerPlugin.RTAMultiplayer_EnableMultiplayerSubscriptions(9));
            Write(9, CurrentSession(9, reference), MultiplayerSessionWriteMode.UpdateExisting);
            Assert.Single(changes);
            Assert.Equal(2ul, changes[0].ChangeNumber);
            Assert.False(string.IsNullOrEmpty(changes[0].Branch));
            Assert.True(changes[0].SessionReference == reference);

            // Disabling subscriptions raises the lost callback once.
            Assert.True(RTAMultiplayerPlugin.RTAMultiplayer_DisableMultiplayerSubscriptions(9));
            Assert.Equal(1, lost);

            // After both callbacks are unregistered, removing the change token again returns
            // false. The later enable, write and disable reach neither callback, so the counts
            // stay at one change and one loss.
            Assert.True(RTAMultiplayerPlugin.RTAMultiplayer_UnRegisterBothMultiplayerCallback(9, changedToken, lostToken));
            Assert.False(RTAMultiplayerPlugin.RTAMultiplayer_UnRegisterForMultiplayerSessionChangedCallback(9, changedToken));
            RTAMultiplayerPlugin.RTAMultiplayer_EnableMultiplayerSubscriptions(9);
            Write(9, CurrentSession(9, reference), MultiplayerSessionWriteMode.UpdateExisting);
            RTAMultiplayerPlugin.RTAMultiplayer_DisableMultiplayerSubscriptions(9);
            Assert.Single(changes);
            Assert.Equal(1, lost);
            // Keeps both delegates reachable until the end, so the garbage collector cannot
            // reclaim them while the plugin may still call the registrations.
            GC.KeepAlive(changed);
            GC.KeepAlive(subscriptionLost);
        }
    }
}
