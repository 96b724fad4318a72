/*
 * Wraps a native chat user handle and exposes its state as properties that read or write through
 * the plugin. Apart from XboxUserId, which goes through a string-caching helper backed by
 * m_XboxUserId, every property calls native on each access, so values reflect the native side at
 * that moment. Integer results are turned into bools and enums here, and GetAllChannels builds a
 * new ChannelList on every call. The handle is set at construction or by SetNativePtr and released
 * once by Dispose or the finalizer.
 */
using System;

namespace Multiplayer
{
    public class ChatUser : UnityAOT.IWrappedObject, IDisposable
    {
        private IntPtr       m_Self;
        private string             m_XboxUserId;
        public uint DynamicNeededPacketCount
        {
            get
            {
                return ChatUserPlugin.ChatUser_DynamicNeededPacketCount(m_Self);
            }
        }
        public bool IsLocal
        {
            get
            {
                // Native returns an integer flag, and any non-zero value maps to true. The two muted
                // flags below follow the same rule.
                return ChatUserPlugin.ChatUser_IsLocal(m_Self) != 0;
            }
        }
        public bool IsLocalUserMuted
        {
            get
            {
                return ChatUserPlugin.ChatUser_IsLocalUserMuted(m_Self) != 0;
            }
        }
        public bool IsMuted
        {
            get
            {
                return ChatUserPlugin.ChatUser_IsMuted(m_Self) != 0;
            }
        }
        public float LocalRenderTargetVolume
        {
            get
            {
                return ChatUserPlugin.ChatUser_LocalRenderTargetVolume(m_Self);
            }
            set
            {
                // The value is passed to native as given, with no clamping on the managed side;
                // the Volume setter does the same.
                ChatUserPlugin.ChatUser_SetLocalRenderTargetVolume(m_Self, value);
            }
        }
        public uint NumberOfPendingAudioPacketsToPlay
        {
            get
            {
                return ChatUserPlugin.ChatUser_NumberOfPendingAudioPacketsToPlay(m_Self);
            }
        }
        public Multiplayer.ChatParticipantTypes ParticipantType
        {
            get
            {
                // The cast does not check the value, so a native number with no matching
                // ChatParticipantTypes member comes back as an undefined enum value rather than an
                // error; RestrictionMode and TalkingMode behave the same way.
                return (Multiplayer.ChatParticipantTypes)ChatUserPlugin.ChatUser_ParticipantType(m_Self);
            }
            set
            {
                // The enum is sent as its underlying number converted to uint, with no range check
                // here.
                ChatUserPlugin.ChatUser_SetParticipantType(m_Self, (uint)value);
            }
        }
        public Multiplayer.ChatRestriction RestrictionMode
        {
            get
            {
                return (Multiplayer.ChatRestriction)ChatUserPlugin.ChatUser_RestrictionMode(m_Self);
            }
        }
        public Multiplayer.ChatUserTalkingMode TalkingMode
        {
            get
            {
                return (Multiplayer.ChatUserTalkingMode)ChatUserPlugin.ChatUser_TalkingMode(m_Self);
            }
        }
        public float Volume
        {
            get
            {
                return ChatUserPlugin.ChatUser_Volume(m_Self);
            }
            set
            {
                ChatUserPlugin.ChatUser_SetVolume(m_Self, value);
            }
        }
        public string XboxUserId
        {
            get
            {
                // The field is passed by reference together with a lambda that does the native
                // read, so the helper decides when the native call runs and what is stored.
                return UnityPlugin.Utils.MarshalCachedString(ref m_XboxUserId, () => ChatUserPlugin.ChatUser_XboxUserId(m_Self));
            }
        }
        public Multiplayer.ChannelList GetAllChannels()
        {
            var temp = ChatUserPlugin.ChatUser_GetAllChannels(m_Self);
            // A zero handle from native yields null, so callers must check the result; otherwise
            // each call wraps the handle in a fresh ChannelList that this object does not keep.
            return temp == IntPtr.Zero ? null : new Multiplayer.ChannelList(temp);
        }
        public int UserId
        {
            get
            {
                return ChatUserPlugin.ChatUser_UserId(m_Self);
            }
        }
        public ChatUser(IntPtr self)
        {
            SetNativePtr(self);
        }
        public ChatUser()
        {
            m_Self = IntPtr.Zero;
        }
        public void SetNativePtr(IntPtr self)
        {
            m_Self = self;
        }
        public IntPtr GetNativePtr()
        {
            return m_Self;
        }
        ~ChatUser()
        {
            Dispose();
        }
        public void Dispose()
        {
            // The zero check makes repeat calls do nothing, including the finalizer's call after
            // an explicit Dispose.
            if (m_Self != IntPtr.Zero)
            {
                ChatUserPlugin.ChatUser_Dispose(m_Self);
                m_Self = IntPtr.Zero;
            }
        }
    }
}
