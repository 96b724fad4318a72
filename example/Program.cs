/*
 * Uses the library the way a game would and prints what comes back. It builds a session reference
 * and prints its URI path, starts game chat, puts local users into channels, lists each user's
 * channels and then shuts chat down. Next it creates one match ticket per user and reads each
 * ticket back. Last, it adds party users and walks the party view through native-style callbacks.
 * Chat users are read before Shutdown because, as the tests show, GetChatUsers returns null after
 * it.
 */
using System;
using System.Collections.Generic;
using Multiplayer;
using UnityAOT;

namespace Multiplayer.Example
{
    /// <summary>
    /// Uses the library as a game would, against the stand-in in stubs/, and prints what comes back.
    /// </summary>
    public static class Program
    {
        const string Scid = "example-scid";

        public static void Main()
        {
            var reference = ServicesMultiplayerSessionReference.Create("lobby", Scid, "coop");
            Console.WriteLine("Session reference {0}: {1}", reference.SessionName, reference.ToUriPath());

            var options = new GameChatOptions();
            options.SetDefaults();
            // SetDefaults fills the default flags before the options go by reference to
            // InitializeGameChat.
            GameChatManager.InitializeGameChat(ref options);
            GameChatManager.AddLocalUsersToChatChannelAsync(0, new[] { 1, 2 }, null);
            // Adds user 2 alone to channel 3, on top of channel 0 from the call above, so the two
            // users print different channel lists.
            GameChatManager.AddLocalUserToChatChannelAsync(3, 2, null);
            var users = GameChatManager.GetChatUsers();
            for (int i = 0; i < users.Length; i++)
            {
                var channels = users[i].GetAllChannels();
                var names = new List<string>();
                for (int c = 0; c < channels.Length; c++)
                    names.Add(channels[c].ToString());
                Console.WriteLine("Chat user {0}: channels {1}", users[i].XboxUserId, string.Join(", ", names));
            }
            GameChatManager.Shutdown();

            var tickets = new List<string>();
            for (int user = 1; user <= 2; user++)
            {
                // Each user gets its own ticket session, ticket-1 and ticket-2, under the same
                // scid.
                var ticketSession = ServicesMultiplayerSessionReference.Create("ticket-" + user, Scid, "ranked");
                var created = MatchmakingServiceManager.CreateMatchTicketAsync(user, ticketSession, Scid, "quick-match", 60, PreserveSessionMode.Never, "{}");
                tickets.Add(created.Result.MatchTicketId);
                Console.WriteLine("Match ticket {0} created", created.Result.MatchTicketId);
            }
            foreach (string ticket in tickets)
            {
                // Both tickets are read back as user 1, including the one that user 2 created.
                var details = MatchmakingServiceManager.GetMatchTicketDetailsAsync(1, Scid, "quick-match", ticket).Result;
                Console.WriteLine("Match ticket {0}: {1}, target session {2}", ticket, details.MatchStatus, details.TargetSession.SessionName);
            }

            int[] partyUsers = { 1, 2 };
            GenericActionCallback added = (result, userData) => Console.WriteLine("Party users added: result {0}", result);
            // The count goes along with the array, and IntPtr.Zero is the userData passed back to
            // the callback, which ignores it.
            PartyPlugin.Party_AddLocalUsersAsync(1, partyUsers, partyUsers.Length, added, IntPtr.Zero);
            ObjectResultCallback gotView = (result, view, userData) =>
            {
                var members = new PartyView(view).Members;
                for (int i = 0; i < members.Length; i++)
                    Console.WriteLine("Party member {0}, joined {1:u}", members[i].XboxUserId, members[i].JoinTime);
            };
            PartyPlugin.Party_GetPartyViewAsync(gotView, IntPtr.Zero);
            // Keeps both delegates reachable up to this point, so the garbage collector cannot
            // reclaim them while the native calls above may still invoke them.
            GC.KeepAlive(added);
            GC.KeepAlive(gotView);
        }
    }
}
