/*
 * Exercises GameChatManager's static chat state through xUnit facts: joining and leaving channels,
 * per-user and global muting, remote consoles, performance counters, shutdown, failures before and
 * after initialization, and option flag bits. Because the manager is static, the constructor and
 * Dispose both call Shutdown, so each fact, run on a fresh instance, starts and ends with chat
 * torn down. UserOf finds a chat user by id and returns null when none matches.
 */
using System;
using Multiplayer;
using Xunit;

namespace Multiplayer.Tests
{
    public class GameChatTests : IDisposable
    {
        public GameChatTests()
        {
            GameChatManager.Shutdown();
        }

        public void Dispose()
        {
            GameChatManager.Shutdown();
        }

        static GameChatOptions Defaults()
        {
            var options = new GameChatOptions();
            options.SetDefaults();
            return options;
        }

        static ChatUser UserOf(int userId)
        {
            var users = GameChatManager.GetChatUsers();
            for (int i = 0; i < users.Length; i++)
                if (users[i].UserId == userId)
                    return users[i];
            return null;
        }

        [Fact]
        public void LocalUsersJoinAndLeaveChannels()
        {
            var options = Defaults();
            GameChatManager.InitializeGameChat(ref options);
            Assert.True(GameChatManager.IsInitialized);
            // Users 1 and 2 join channel 0 together, then user 1 also joins channel 3.
            Assert.True(GameChatManager.AddLocalUsersToChatChannelAsync(0, new[] { 1, 2 }, null).Success);
            Assert.True(GameChatManager.AddLocalUserToChatChannelAsync(3, 1, null).Success);

            var users = GameChatManager.GetChatUsers();
            // Three joins yield two users: a user in two channels appears once and lists both
            // channels.
            Assert.Equal(2, users.Length);
            // Indexing the same slot twice gives the identical object rather than a new wrapper.
            Assert.Same(users[0], users[0]);
            var user1 = users[0];
            Assert.Equal(1, user1.UserId);
            Assert.Equal("1", user1.XboxUserId);
            Assert.True(user1.IsLocal);
            var channels = user1.GetAllChannels();
            Assert.Equal(2, channels.Length);
            Assert.Equal(0, channels[0]);
            Assert.Equal(3, channels[1]);
            // A local user starts as both talker and listener, with no restriction.
            Assert.Equal(ChatParticipantTypes.Talker | ChatParticipantTypes.Listener, user1.ParticipantType);
            Assert.Equal(ChatRestriction.None, user1.RestrictionMode);

            // Each setter is read straight back, so the user keeps these values.
            user1.Volume = 0.5f;
            user1.LocalRenderTargetVolume = 0.25f;
            user1.ParticipantType = ChatParticipantTypes.Listener;
            Assert.Equal(0.5f, user1.Volume);
            Assert.Equal(0.25f, user1.LocalRenderTargetVolume);
            Assert.Equal(ChatParticipantTypes.Listener, user1.ParticipantType);

            // Leaving both channels removes user 1 from the chat list entirely, leaving only user
            // 2.
            Assert.True(GameChatManager.RemoveLocalUserFromChatChannelAsync(0, 1, null).Success);
            Assert.True(GameChatManager.RemoveLocalUserFromChatChannelAsync(3, 1, null).Success);
            users = GameChatManager.GetChatUsers();
            Assert.Equal(1, users.Length);
            Assert.Equal(2, users[0].UserId);

            GameChatManager.RefreshStatistics();
            // Outgoing user-added messages count 3: two from the batch join plus one from the
            // single join. The two leaves give 2 user-removed messages, and nothing came in.
            Assert.Equal(3, GameChatManager.GetStatistic(ChatPacketType.OutgoingPacket, ChatMessageType.UserAddedMessage));
            Assert.Equal(2, GameChatManager.GetStatistic(ChatPacketType.OutgoingPacket, ChatMessageType.UserRemovedMessage));
            Assert.Equal(0, GameChatManager.GetStatistic(ChatPacketType.IncomingPacket, ChatMessageType.UserAddedMessage));
            Native.Released(user1);
        }

        [Fact]
        public void MutingReachesOneUserOrAll()
        {
            var options = Defaults();
            GameChatManager.InitializeGameChat(ref options);
            GameChatManager.AddLocalUsersToChatChannelAsync(0, new[] { 1, 2 }, null);
            var user1 = UserOf(1);
            var user2 = UserOf(2);

            // Toggle returns the new state: the first call mutes user 1 only, and the second
            // unmutes.
            Assert.True(GameChatManager.ToggleChatUserMuteState(user1));
            Assert.True(user1.IsMuted);
            Assert.True(user1.IsLocalUserMuted);
            Assert.False(user2.IsMuted);
            Assert.False(GameChatManager.ToggleChatUserMuteState(user1));
            Assert.False(user1.IsMuted);

            // The global mute and unmute calls reach both users.
            GameChatManager.MuteAllUsersFromAllChannels();
            Assert.True(user1.IsMuted && user2.IsMuted);
            GameChatManager.UnmuteAllUsersFromAllChannels();
            Assert.False(user1.IsMuted || user2.IsMuted);

            // The reputation check succeeds yet leaves user 2 unmuted.
            Assert.True(GameChatManager.MuteUserIfReputationIsBadAsync(user2, null).Success);
            Assert.False(user2.IsMuted);
        }

        [Fact]
        public void ConsolesCountersAndShutdown()
        {
            var options = Defaults();
            // Counters must be enabled before initialization for ChatPerformanceCounters to be
            // non-null; RulesAndErrorPaths shows it null with the defaults.
            options.PerformanceCountersEnabled = true;
            GameChatManager.InitializeGameChat(ref options);
            Assert.True(GameChatManager.HasMicFocus);

            GameChatManager.HandleNewRemoteConsole(new IntPtr(7));
            // Removing console 7 succeeds once; the second removal fails because the console is
            // already gone.
            Assert.True(GameChatManager.RemoveRemoteConsoleAsync(new IntPtr(7), null).Success);
            Assert.False(GameChatManager.RemoveRemoteConsoleAsync(new IntPtr(7), null).Success);

            var counters = GameChatManager.ChatPerformanceCounters;
            // The audio thread period reads 40 ms for both average and max, while capture time and
            // outgoing bandwidth read zero.
            Assert.Equal(40.0, counters.AudioThreadPeriodTime.AverageTimeInMilliseconds);
            Assert.Equal(40.0, counters.AudioThreadPeriodTime.MaxTimeInMilliseconds);
            Assert.Equal(0.0, counters.CaptureExecutionTime.MaxTimeInMilliseconds);
            Assert.Equal(0.0, counters.OutgoingPacketBandwidthBitsPerSecond);
            Native.Released(counters.AudioThreadPeriodTime, counters);

            GameChatManager.AddLocalUserToChatChannelAsync(0, 1, null);
            // After Shutdown every query reports the uninitialized state, even though a user was
            // just added.
            GameChatManager.Shutdown();
            Assert.False(GameChatManager.IsInitialized);
            Assert.False(GameChatManager.HasMicFocus);
            Assert.Null(GameChatManager.GetChatUsers());
            Assert.Null(GameChatManager.ChatPerformanceCounters);
        }

        [Fact]
        public void RulesAndErrorPaths()
        {
            int calls = 0;
            // Called before initialization, the op comes back already complete and failed, and its
            // callback has run exactly once during the call.
            var notStarted = GameChatManager.AddLocalUserToChatChannelAsync(0, 1, op => calls++);
            Assert.True(notStarted.IsComplete);
            Assert.False(notStarted.Success);
            Assert.Equal(1, calls);
            Assert.False(GameChatManager.RemoveRemoteConsoleAsync(new IntPtr(1), null).Success);

            var options = Defaults();
            // With MaxConnections at 1, a second user on channel 0 is refused.
            options.MaxConnections = 1;
            GameChatManager.InitializeGameChat(ref options);
            // Counters stay null because the default options leave them disabled.
            Assert.Null(GameChatManager.ChatPerformanceCounters);
            Assert.True(GameChatManager.AddLocalUserToChatChannelAsync(0, 1, null).Success);
            Assert.False(GameChatManager.AddLocalUserToChatChannelAsync(0, 2, null).Success);
            // Leaving fails for a channel the user never joined and for a user who was never
            // added.
            Assert.False(GameChatManager.RemoveLocalUserFromChatChannelAsync(5, 1, null).Success);
            Assert.False(GameChatManager.RemoveLocalUserFromChatChannelAsync(0, 9, null).Success);
        }

        [Fact]
        public void OptionFlagsSetAndClearOneBitEach()
        {
            var options = Defaults();
            // The defaults turn on UseKinectAsCaptureSource and AutoMuteBadReputationUsers but not
            // PerformanceCountersEnabled.
            Assert.True(options.UseKinectAsCaptureSource);
            Assert.True(options.AutoMuteBadReputationUsers);
            Assert.False(options.PerformanceCountersEnabled);

            options.PerformanceCountersEnabled = true;
            // The defaults carry three flags; enabling counters adds a fourth bit without touching
            // the others.
            Assert.Equal(GameChatFlags.kCombineCaptureBuffersIntoSinglePacket | GameChatFlags.kUseKinectAsCaptureSource |
                GameChatFlags.kAutoMuteBadReputationUsers | GameChatFlags.kPerformanceCountersEnabled, options.Flags);
            // Clearing two flags removes just those bits, leaving the combine-capture and
            // auto-mute flags.
            options.UseKinectAsCaptureSource = false;
            options.PerformanceCountersEnabled = false;
            Assert.Equal(GameChatFlags.kCombineCaptureBuffersIntoSinglePacket | GameChatFlags.kAutoMuteBadReputationUsers, options.Flags);
        }
    }
}
