/*
 * Wraps a native chat user list handle as a WrappedCachedList<ChatUser>, using the
 * ChatUserListPlugin entry points for the length, the per-index lookup and the release.
 */
using System.Runtime.InteropServices;
using UnityAOT;

namespace Multiplayer
{
	public class ChatUserList : WrappedCachedList<ChatUser>
	{
		public ChatUserList(System.IntPtr self) : base(self) { }
        public ChatUserList() : base() { }

		protected override ChatUser CreateIthElement(int i) 
		{
			// Wraps the native pointer for index i in a new ChatUser.
			return new ChatUser(ChatUserListPlugin.ChatUserList_GetAt(this.m_Self, (uint)i));
		}

		protected override void SetupLength() 
		{
			this.Length = ChatUserListPlugin.ChatUserList_Length(this.m_Self);
		}

		protected override void DisposeChild() 
		{
			ChatUserListPlugin.ChatUserList_Dispose(m_Self);
		}
	}	

}
