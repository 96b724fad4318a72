using System;
using System.Runtime.InteropServices;
using UnityAOT;
using UnityPlugin;

namespace Multiplayer
{
    /// <summary>
    /// Sequential layout with Unicode strings, passed by ref to native code. Field order and types
    /// must match the native options, so adding or moving fields changes what native code reads.
    /// </summary>
    [StructLayout (LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct GameChatOptions {
        // Name of the chat connection template; null uses the title's own name.
        [MarshalAs (UnmanagedType.LPWStr)] public string ConnectionTemplateName;

        // Port to use; 0 lets the service pick one.
        public int    OptionalPortSpecification;

        // Maximum number of users supported per chat instance.
        public int    MaxConnections;

        /// <summary>
        /// SetDefaults pairs the 40 ms period here with AudioThreadPeriodInMilliseconds of 40.
        /// </summary>
        public ChatSessionPeriod ChatSessionPeriodOption;

        public int         AudioThreadPeriodInMilliseconds;
        public int         AudioThreadAffinityMask;
        public int         AudioThreadPriority;
        public int         AudioEncodingQuality;
        public int         DiagnosticsTraceLevel;

        // Jitter buffer options
        public int         JitterBufferLowestNeededPacketCount;
        public int         JitterBufferMaxPackets;
        public int         JitterBufferPacketsBeforeRelaxingNeeded;

		// Bitfield options, accessible through the properties below
		public GameChatFlags Flags;

		/// <summary>
		/// Each of these properties reads or writes one bit of Flags and leaves the other bits
		/// unchanged.
		/// </summary>
		public bool UseKinectAsCaptureSource {
			get { return Is(GameChatFlags.kUseKinectAsCaptureSource); }
			set { Set(GameChatFlags.kUseKinectAsCaptureSource, value); }
        }

		public bool PreEncodeCallbackEnabled {
			get { return Is(GameChatFlags.kPreEncodeCallbackEnabled); }
			set { Set(GameChatFlags.kPreEncodeCallbackEnabled, value); }
        }

		public bool PostDecodeCallbackEnabled {
			get { return Is(GameChatFlags.kPostDecodeCallbackEnabled); }
			set { Set(GameChatFlags.kPostDecodeCallbackEnabled, value); }
        }

        public bool CombineCaptureBuffersIntoSinglePacket {
			get { return Is(GameChatFlags.kCombineCaptureBuffersIntoSinglePacket); }
			set { Set(GameChatFlags.kCombineCaptureBuffersIntoSinglePacket, value); }
        }

		public bool PerformanceCountersEnabled {
			get { return Is(GameChatFlags.kPerformanceCountersEnabled); }
			set { Set(GameChatFlags.kPerformanceCountersEnabled, value); }
        }

        public bool DebugMessagesTurnedOn {
			get { return Is(GameChatFlags.kDebugMessagesTurnedOn); }
			set { Set(GameChatFlags.kDebugMessagesTurnedOn, value); }
        }

		public bool AutoMuteBadReputationUsers 
		{
			get { return Is(GameChatFlags.kAutoMuteBadReputationUsers); }
			set { Set(GameChatFlags.kAutoMuteBadReputationUsers, value); }
		}

		/// <summary>
		/// True when any bit of flag is set, so a combined mask reports true even if only one of
		/// its bits is on.
		/// </summary>
		public bool Is(GameChatFlags flag)
		{
			return (Flags & flag) != 0;
		}

		/// <summary>
		/// Because this is a struct, calling Add, Sub or Set on a copy changes only that copy. The
		/// returned value is the updated Flags.
		/// </summary>
		public GameChatFlags Add(GameChatFlags flag)
		{
			Flags |= flag;
			return Flags;
		}

		public GameChatFlags Sub(GameChatFlags flag)
		{
			Flags &= ~flag;
			return Flags;
		}

		/// <summary>
		/// False clears the bits and true sets them, so setting a bit that is already set has no
		/// effect.
		/// </summary>
		public GameChatFlags Set(GameChatFlags flag, bool state)
		{
			if (state == false)
				return Sub(flag);
			else
				return Add(flag);
		}

		// Set defaults for the struct
        public void SetDefaults() {

            // A new GameChatOptions has every field zero or null, including MaxConnections and
            // Flags. This method fills in usable values.
            ConnectionTemplateName                  =             null;
            OptionalPortSpecification               =                 0;
            MaxConnections                          =               255;
            ChatSessionPeriodOption                 = ChatSessionPeriod.ChatPeriodOf40Milliseconds;
            AudioThreadPeriodInMilliseconds         =               40;
            // The default processor is the single bit 0x10, which limits the audio thread to
            // processor index 4.
            AudioThreadAffinityMask                 = (int)XAudioProcessor.XAUDIO2_DEFAULT_PROCESSOR;
            AudioThreadPriority                     = (int)ThreadPriorities.THREAD_PRIORITY_TIME_CRITICAL;
            AudioEncodingQuality                    = (int)EncodingQuality.Normal;
            DiagnosticsTraceLevel                   = (int)GameChatDiagnosticsTraceLevel.Off;
            JitterBufferLowestNeededPacketCount     =                0;
            JitterBufferMaxPackets                  =               20;
            JitterBufferPacketsBeforeRelaxingNeeded =                5;
			// By default these three bits are on, while callbacks, performance counters and debug
			// messages stay off.
			Flags = GameChatFlags.kCombineCaptureBuffersIntoSinglePacket |
				    GameChatFlags.kUseKinectAsCaptureSource |
				    GameChatFlags.kAutoMuteBadReputationUsers;
        }
    }

    // Native entry points of the game chat plugin.
	public class GameChatManagerPlugin {

		/// <summary>
		/// Adds local users to a chat channel.
		/// </summary>
		/// <param name="channelIndex">Zero based channel index</param>
		/// <param name="users">Zero or more user ids</param>
		/// <param name="numUsers">Length of users, or zero if null</param>
		/// <param name="callback">Called when the operation finishes</param>
		/// <returns>True if the operation was started</returns>
		[DllImport("Multiplayer", CallingConvention=CallingConvention.StdCall)]
		public static extern bool GameChatManager_AddLocalUsersToChatChannelAsync([MarshalAs(UnmanagedType.U1)] byte channelIndex, [In, MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I4)] 
			int[] users, int numUsers, GenericActionCallback callback, IntPtr userData);

		/// <summary>
		/// Adds a local user to a chat channel.
		/// </summary>
		/// <param name="channelIndex">Zero based channel index</param>
		/// <param name="user">User id</param>
		/// <param name="callback">Called when the operation finishes</param>
		/// <returns>True if the operation was started</returns>
		[DllImport("Multiplayer", CallingConvention=CallingConvention.StdCall)]
		public static extern bool GameChatManager_AddLocalUserToChatChannelAsync([MarshalAs(UnmanagedType.U1)] byte channelIndex, int user, GenericActionCallback callback, IntPtr userData);

		// frees all the resources the object consumes
		[DllImport("Multiplayer", CallingConvention=CallingConvention.StdCall)]
		public static extern void GameChatManager_Close();

		/// <summary>
		/// Returns null, or a list of the chat users.
		/// </summary>
		/// <returns>Null, or a list of chat users</returns>
		[DllImport("Multiplayer", CallingConvention=CallingConvention.StdCall)]
		public static extern IntPtr /*ChatUserList*/ GameChatManager_GetChatUsers();

        /// <summary>
        /// Tells the chat subsystem about a new remote console.
        /// </summary>
        /// <param name="uniqueRemoteConsoleIdentifier">Identifier of the remote console</param>
        [DllImport("Multiplayer", CallingConvention=CallingConvention.StdCall)]
        public static extern void GameChatManager_HandleNewRemoteConsole(IntPtr uniqueRemoteConsoleIdentifier);

		/// <summary>
		/// Mutes all users on all channels.
		/// </summary>
		[DllImport("Multiplayer", CallingConvention=CallingConvention.StdCall)]
		public static extern void GameChatManager_MuteAllUsersFromAllChannels();

        // Mutes one user on all channels
        [DllImport("Multiplayer", CallingConvention=CallingConvention.StdCall)]
		public static extern void GameChatManager_MuteUserFromAllChannels(IntPtr user);

		/// <summary>
		/// Mutes the user if their reputation is bad.
		/// </summary>
		/// <param name="user">Chat user to check</param>
		/// <param name="callback">Called when the operation finishes</param>
		/// <returns>True if the operation was started</returns>
		[DllImport("Multiplayer", CallingConvention=CallingConvention.StdCall)]
		public static extern bool GameChatManager_MuteUserIfReputationIsBadAsync(IntPtr user, GenericActionCallback callback, IntPtr userData);

		/// <summary>
		/// Removes a local user from a chat channel.
		/// </summary>
		/// <param name="channelIndex">Zero based channel index</param>
		/// <param name="userId">User id</param>
		/// <param name="callback">Called when the operation finishes</param>
		/// <returns>True if the operation was started</returns>
		[DllImport("Multiplayer", CallingConvention=CallingConvention.StdCall)]
		public static extern bool GameChatManager_RemoveLocalUserFromChatChannelAsync([MarshalAs(UnmanagedType.U1)] byte channelIndex, int userId, GenericActionCallback callback, IntPtr userData);
  
        /// <summary>
        /// Removes a remote console from the chat subsystem.
        /// </summary>
        /// <param name="uniqueRemoteConsoleIdentifier">Identifier of the remote console</param>
        /// <returns>True if the operation was started</returns>
        [DllImport("Multiplayer", CallingConvention=CallingConvention.StdCall)]
        public static extern bool GameChatManager_RemoveRemoteConsoleAsync(IntPtr uniqueRemoteConsoleIdentifier, GenericActionCallback callback, IntPtr userData);

		/// <summary>
		/// Unmutes all users on all channels.
		/// </summary>
		[DllImport("Multiplayer", CallingConvention=CallingConvention.StdCall)]
		public static extern void GameChatManager_UnmuteAllUsersFromAllChannels();

        // Unmutes one user on all channels
        [DllImport("Multiplayer", CallingConvention = CallingConvention.StdCall)]
		public static extern void GameChatManager_UnmuteUserFromAllChannels(IntPtr user); 
  
		// Returns null, or the chat performance counters
		[DllImport("Multiplayer", CallingConvention=CallingConvention.StdCall)]
		public static extern IntPtr /*ChatPerformanceCounters*/ GameChatManager_ChatPerformanceCounters();

		/// <summary>
		/// Whether the title has the microphone focus
		/// </summary>
		/// <returns>True / False</returns>
		[DllImport("Multiplayer", CallingConvention=CallingConvention.StdCall)]
		public static extern bool GameChatManager_HasMicFocus();

		// shut down the game chat subsystem
		[DllImport("Multiplayer", CallingConvention=CallingConvention.StdCall)]
		public static extern void GameChatManager_Shutdown();

		/// <summary>
		/// Whether the game chat subsystem is initialized.
		/// </summary>
		/// <returns>True / False</returns>
		[DllImport("Multiplayer", CallingConvention=CallingConvention.StdCall)]
		public static extern bool GameChatManager_IsInitialized();

		/// <summary>
		/// Start the game chat subsystem up.
		/// </summary>
		/// <param name="options">See options for info about the parameters</param>
		[DllImport("Multiplayer", CallingConvention=CallingConvention.StdCall)]
		public static extern void GameChatManager_InitializeGameChat(ref GameChatOptions options);
    }

	/// <summary>
	/// Static wrappers over GameChatManagerPlugin. The async calls pair each native call with an
	/// ActionAsyncOp.
	/// </summary>
	public class GameChatManager
	{

        public static void InitializeGameChat(ref GameChatOptions options)
		{
			GameChatManagerPlugin.GameChatManager_InitializeGameChat(ref options);
		}

		public static ActionAsyncOp AddLocalUsersToChatChannelAsync(byte channelIndex, int[] users, ActionAsyncOp.ActionAsyncCallback callback)
		{
            // The op is created first so that its handle can travel as userData and come back to
            // GenericActionThunk. The native bool telling whether the call started goes to
            // op.Validate.
            ActionAsyncOp op = new ActionAsyncOp(callback, MultiplayerLog.LogCallbackException);
            // A null users array is sent with a count of 0; otherwise the count is the array
            // length.
            return op.Validate(GameChatManagerPlugin.GameChatManager_AddLocalUsersToChatChannelAsync(channelIndex, users, null == users ? 0 : users.Length, ActionAsyncOp.GenericActionThunk, op.GetHandle()));
		}

		public static ActionAsyncOp AddLocalUserToChatChannelAsync(byte channelIndex, int userId, ActionAsyncOp.ActionAsyncCallback callback)
		{
            ActionAsyncOp op = new ActionAsyncOp(callback, MultiplayerLog.LogCallbackException);
            return op.Validate(GameChatManagerPlugin.GameChatManager_AddLocalUserToChatChannelAsync(channelIndex, userId, ActionAsyncOp.GenericActionThunk, op.GetHandle()));
		}

		public static void Close()
		{
			GameChatManagerPlugin.GameChatManager_Close();
		}

		public static ChatUserList GetChatUsers()
		{
			IntPtr p = GameChatManagerPlugin.GameChatManager_GetChatUsers();
			// When native code returns no list, the result is null rather than an empty
			// ChatUserList.
			if (p == IntPtr.Zero)
				return null;
			return new ChatUserList(p);
		}

		public static void HandleNewRemoteConsole(IntPtr uniqueRemoteConsoleIdentifier)
		{
			GameChatManagerPlugin.GameChatManager_HandleNewRemoteConsole(uniqueRemoteConsoleIdentifier);
		}

		public static void MuteAllUsersFromAllChannels()
		{
			GameChatManagerPlugin.GameChatManager_MuteAllUsersFromAllChannels();
		}

		public static void MuteUserFromAllChannels(ChatUser user)
		{
			// A null user is sent as IntPtr.Zero.
			GameChatManagerPlugin.GameChatManager_MuteUserFromAllChannels(null != user ? user.GetNativePtr() : IntPtr.Zero);
		}

		public static ActionAsyncOp MuteUserIfReputationIsBadAsync(ChatUser user, ActionAsyncOp.ActionAsyncCallback callback)
		{
            ActionAsyncOp op = new ActionAsyncOp(callback, MultiplayerLog.LogCallbackException);
            return op.Validate(GameChatManagerPlugin.GameChatManager_MuteUserIfReputationIsBadAsync(null != user ? user.GetNativePtr() : IntPtr.Zero, ActionAsyncOp.GenericActionThunk, op.GetHandle()));
		}

		public static ActionAsyncOp RemoveLocalUserFromChatChannelAsync(byte channelIndex, int userId, ActionAsyncOp.ActionAsyncCallback callback)
		{
            ActionAsyncOp op = new ActionAsyncOp(callback, MultiplayerLog.LogCallbackException);
            return op.Validate(GameChatManagerPlugin.GameChatManager_RemoveLocalUserFromChatChannelAsync(channelIndex, userId, ActionAsyncOp.GenericActionThunk, op.GetHandle()));
		}

		public static ActionAsyncOp RemoveRemoteConsoleAsync(IntPtr uniqueRemoteConsoleIdentifier, ActionAsyncOp.ActionAsyncCallback callback)
		{
            ActionAsyncOp op = new ActionAsyncOp(callback, MultiplayerLog.LogCallbackException);
            return op.Validate(GameChatManagerPlugin.GameChatManager_RemoveRemoteConsoleAsync(uniqueRemoteConsoleIdentifier, ActionAsyncOp.GenericActionThunk, op.GetHandle()));
		}

		public static void UnmuteAllUsersFromAllChannels()
		{
			GameChatManagerPlugin.GameChatManager_UnmuteAllUsersFromAllChannels();
		}

		public static void UnmuteUserFromAllChannels(ChatUser user)
		{
			GameChatManagerPlugin.GameChatManager_UnmuteUserFromAllChannels(null != user ? user.GetNativePtr() : IntPtr.Zero);
		}

		/// <summary>
		/// Each read calls into native code and wraps the result in a new object; nothing is cached
		/// here.
		/// </summary>
		public static ChatPerformanceCounters ChatPerformanceCounters
		{
			get
			{
				IntPtr p = GameChatManagerPlugin.GameChatManager_ChatPerformanceCounters();
				if (p == IntPtr.Zero)
					return null;
				return new ChatPerformanceCounters(p);
			}
		}

		public static bool HasMicFocus
		{
			get { return GameChatManagerPlugin.GameChatManager_HasMicFocus(); }
		}
    
        public static void Shutdown()
        {
            GameChatManagerPlugin.GameChatManager_Shutdown();
        }
        
        public static bool IsInitialized 
        { 
            get { return GameChatManagerPlugin.GameChatManager_IsInitialized(); }
        }

        /// <summary>
        /// Returns the new mute state, where true means muted. A null user returns true without any
        /// native call.
        /// </summary>
        public static bool ToggleChatUserMuteState(ChatUser user) {
			if (null == user)
				return true;

			if (user.IsMuted) {
				UnmuteUserFromAllChannels(user);
				return false;
			}
			else {
				MuteUserFromAllChannels(user);
				return true;
			}
		}

		/// <summary>
		/// The stats buffer holds 2 packet types by 5 message types, which is 10 ints. GetStatistic
		/// indexes it as pType * 5 + mType, so pType 1 and mType 3 read index 8.
		/// </summary>
		static int kMaxMessageTypeCount = 5;
		[DllImport ("Multiplayer", EntryPoint = "GameChatManager_GetStats")]
		public static extern void GameChatManager_GetStats([In, MarshalAs (UnmanagedType.LPArray, 
			ArraySubType = UnmanagedType.I4)] int[] buffer);

		/// <summary>
		/// This stays null until the first RefreshStatistics. Calling GetStatistic before that
		/// throws NullReferenceException.
		/// </summary>
		static int[] m_Statistics = null;

		/// <summary>
		/// The buffer is allocated once and reused; each call overwrites the previous values.
		/// </summary>
		public static void RefreshStatistics()
		{
			if (null == m_Statistics)
				m_Statistics = new int[(int)ChatPacketType.kMaxChatPacketTypes * kMaxMessageTypeCount];
			
			// Native code writes into the array, so it must keep room for all 10 ints.
			GameChatManager_GetStats (m_Statistics);
		}

		/// <summary>
		/// The enum values must stay within 0 to 1 and 0 to 4. Larger values read another slot or
		/// throw IndexOutOfRangeException.
		/// </summary>
		public static int GetStatistic(ChatPacketType pType, ChatMessageType mType) {
			return m_Statistics [((int)pType) * kMaxMessageTypeCount + (int) mType];
		}
	}
}
