/*
 * Exercises the matchmaking manager's ticket, hopper-statistics and delete calls. Every assertion
 * reads the returned operation straight away, so each call here has already completed (IsComplete
 * is true) by the time it returns. Two tickets placed in the same hopper are matched as soon as
 * the second one arrives. Calls that cannot start, calls that fail and callbacks that throw all
 * leave a completed operation whose Success and Result the caller can read.
 */
using System;
using Multiplayer;
using UnityAOT;
using Xunit;

namespace Multiplayer.Tests
{
    public class MatchmakingTests
    {
        const string Scid = "scid-mm";

        [Fact]
        public void TwoTicketsInOneHopperAreMatchedAndOneIsDeleted()
        {
            var session1 = ServicesMultiplayerSessionReference.Create("ticket-session-1", Scid, "ranked");
            var created1 = MatchmakingServiceManager.CreateMatchTicketAsync(1, session1, Scid, "hopper-job", 60, PreserveSessionMode.Never, "{\"skill\":1}");
            Assert.True(created1.Success);
            string id1 = created1.Result.MatchTicketId;

            // A lone ticket stays Searching and echoes back the session, preserve mode and
            // attribute text it was created with.
            var details = MatchmakingServiceManager.GetMatchTicketDetailsAsync(1, Scid, "hopper-job", id1).Result;
            Assert.Equal(TicketStatus.Searching, details.MatchStatus);
            Assert.Equal(PreserveSessionMode.Never, details.PreserveSession);
            Assert.Equal("{\"skill\":1}", details.TicketAttributes);
            Assert.True(details.TicketSession == session1);
            Assert.Null(details.TargetSession);
            // The wait estimate stays between 1 and the 60 passed to CreateMatchTicketAsync.
            Assert.InRange(details.EstimatedWaitTime, 1, 60);
            var statistics = MatchmakingServiceManager.GetHopperStatisticsAsync(1, Scid, "hopper-job").Result;
            Assert.Equal("hopper-job", statistics.HopperName);
            // Only ticket 1 is in the hopper at this point, so one player is waiting.
            Assert.Equal(1u, statistics.PlayersWaitingToMatch);

            var session2 = ServicesMultiplayerSessionReference.Create("ticket-session-2", Scid, "ranked");
            // The second ticket in "hopper-job" completes the match for both tickets; the
            // following asserts depend on that.
            string id2 = MatchmakingServiceManager.CreateMatchTicketAsync(2, session2, Scid, "hopper-job", 60, PreserveSessionMode.Always, "{}").Result.MatchTicketId;
            Assert.NotEqual(id1, id2);

            var found1 = MatchmakingServiceManager.GetMatchTicketDetailsAsync(1, Scid, "hopper-job", id1).Result;
            var found2 = MatchmakingServiceManager.GetMatchTicketDetailsAsync(2, Scid, "hopper-job", id2).Result;
            Assert.Equal(TicketStatus.Found, found1.MatchStatus);
            Assert.Equal(TicketStatus.Found, found2.MatchStatus);
            // Both tickets point at one shared target session, built on the "ranked" template of
            // the ticket sessions.
            Assert.True(found1.TargetSession == found2.TargetSession);
            Assert.Equal("ranked", found1.TargetSession.SessionTemplateName);
            // Matched tickets no longer count as waiting.
            Assert.Equal(0u, MatchmakingServiceManager.GetHopperStatisticsAsync(1, Scid, "hopper-job").Result.PlayersWaitingToMatch);

            Assert.True(MatchmakingServiceManager.DeleteMatchTicketAsync(1, Scid, "hopper-job", id1, null).Success);
            // A deleted ticket can no longer be looked up, so the details call reports failure.
            Assert.False(MatchmakingServiceManager.GetMatchTicketDetailsAsync(1, Scid, "hopper-job", id1).Success);
            // Only the wrappers obtained above are released; each handle must read zero
            // afterwards.
            Native.Released(created1.Result, details, statistics);
        }

        [Fact]
        public void CallThatDoesNotStartCompletesAsFailedAndCallsBackOnce()
        {
            int calls = 0;
            // A null hopper name stops the call from starting. It still hands back a completed,
            // failed operation and runs the callback once, synchronously.
            var op = MatchmakingServiceManager.GetHopperStatisticsAsync(1, Scid, null, o => calls++);
            Assert.True(op.IsComplete);
            Assert.False(op.Success);
            Assert.Null(op.Result);
            Assert.Equal(1, calls);

            // With a null ticket id the delete also never starts; calls reaching 2 shows its
            // callback ran exactly once.
            var action = MatchmakingServiceManager.DeleteMatchTicketAsync(1, Scid, "hopper-none", null, o => calls++);
            Assert.True(action.IsComplete);
            Assert.False(action.Success);
            Assert.Equal(2, calls);
        }

        [Fact]
        public void FailedCallGivesHResultAndNoResult()
        {
            var op = MatchmakingServiceManager.GetMatchTicketDetailsAsync(1, Scid, "hopper-errors", "no-such-ticket");
            Assert.True(op.IsComplete);
            Assert.False(op.Success);
            // On failure the operation carries a non-zero HResult and no result object.
            Assert.NotEqual(0u, op.HResult);
            Assert.Null(op.Result);

            Assert.False(MatchmakingServiceManager.DeleteMatchTicketAsync(1, Scid, "hopper-errors", "no-such-ticket", null).Success);
            // A null ticket session makes ticket creation fail.
            Assert.False(MatchmakingServiceManager.CreateMatchTicketAsync(1, null, Scid, "hopper-errors", 60, PreserveSessionMode.Never, "{}").Success);
        }

        [Fact]
        public void CallbackExceptionsDoNotReachTheCaller()
        {
            var session = ServicesMultiplayerSessionReference.Create("ticket-session-3", Scid, "ranked");
            // The exception thrown in the callback does not escape to the caller; the operation
            // still completes and reports success.
            var created = MatchmakingServiceManager.CreateMatchTicketAsync(1, session, Scid, "hopper-throw", 60, PreserveSessionMode.Never, "{}",
                o => { throw new InvalidOperationException("from a game's callback"); });
            Assert.True(created.IsComplete);
            Assert.True(created.Success);

            var deleted = MatchmakingServiceManager.DeleteMatchTicketAsync(1, Scid, "hopper-throw", created.Result.MatchTicketId,
                o => { throw new InvalidOperationException("from a game's callback"); });
            Assert.True(deleted.IsComplete);
            Assert.True(deleted.Success);

            // The not-started path also absorbs a throwing callback.
            var notStarted = MatchmakingServiceManager.GetHopperStatisticsAsync(1, Scid, null,
                o => { throw new InvalidOperationException("from a game's callback"); });
            Assert.True(notStarted.IsComplete);
            Assert.False(notStarted.Success);
        }
    }
}
