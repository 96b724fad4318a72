/*
 * Starts matchmaking requests in the native Multiplayer library and routes their completions back
 * to managed callbacks. Each async method builds an op around the caller's callback and passes the
 * op's handle to the native call as userData. It then returns whatever Validate makes of the
 * native bool result. When the native side finishes, a static thunk finds the op from userData,
 * completes it with the result code and object pointer, and frees its handle. Deleting a ticket
 * uses the shared GenericActionThunk rather than a thunk of its own.
 */
using System;

namespace Multiplayer
{
    public class MatchmakingServiceManager
    {
        /// <summary>
        /// A null session reference is passed as IntPtr.Zero; otherwise its native pointer is
        /// passed through. The callback is optional.
        /// </summary>
        public static UnityAOT.GetObjectAsyncOp<CreateMatchTicketResponse> CreateMatchTicketAsync(int userId, ServicesMultiplayerSessionReference ticketSessionReference, string matchmakingServiceConfigurationId, string hopperName, long ticketTimeout, PreserveSessionMode preserveSession, string ticketAttributesJson, UnityAOT.GetObjectAsyncOp<CreateMatchTicketResponse>.GetObjectAsyncCallback callback = null)
        {
            var op = new UnityAOT.GetObjectAsyncOp<CreateMatchTicketResponse>(callback);
            // op.GetHandle() travels as userData so that the thunk can find this same op when the
            // native side completes.
            return op.Validate(MatchmakingServiceManagerPlugin.MatchmakingServiceManager_CreateMatchTicketAsync(userId, ticketSessionReference != null ? ticketSessionReference.GetNativePtr() : IntPtr.Zero, matchmakingServiceConfigurationId, hopperName, ticketTimeout, preserveSession, ticketAttributesJson, gObjectCreateMatchTicketAsyncThunk, op.GetHandle()));
        }


        /// <summary>
        /// The delegate is held in a static field so it stays reachable for the garbage collector
        /// while native code may still call it. A temporary delegate could be collected before the
        /// completion arrives.
        /// </summary>
        static UnityAOT.ObjectResultCallback gObjectCreateMatchTicketAsyncThunk = new UnityAOT.ObjectResultCallback(ObjectCreateMatchTicketAsyncThunk);

        /// <summary>
        /// MonoPInvokeCallback marks this static method as a target for native callbacks under AOT
        /// compilation.
        /// </summary>
        [UnityAOT.MonoPInvokeCallback(typeof(UnityAOT.ObjectResultCallback))]
        public static void ObjectCreateMatchTicketAsyncThunk(uint result, IntPtr lresult, IntPtr userData)
        {
            try
            {
                var op = UnityAOT.AsyncOp<UnityAOT.GetObjectAsyncOp<CreateMatchTicketResponse>>.GetMyObject(userData);
                // A null op means userData matched no live op, and the result is then dropped.
                if (op != null)
                {
                    op.Complete(result, lresult);
                    // FreeHandle runs after Complete, so the op stays findable until its
                    // completion has run, and each completion frees the handle once.
                    op.FreeHandle();
                }
            }
            catch (Exception e)
            {
                // Exceptions are logged rather than rethrown, so none escapes back into the native
                // caller.
                UnityPlugin.MultiplayerLog.LogCallbackException(UnityPlugin.Utils.FormatException(e));
            }
        }

        /// <summary>
        /// Unlike the object-returning calls, this callback has no default value and the completion
        /// carries no result object.
        /// </summary>
        public static UnityAOT.ActionAsyncOp DeleteMatchTicketAsync(int userId, string serviceConfigurationId, string hopperName, string ticketId, UnityAOT.ActionAsyncOp.ActionAsyncCallback callback)
        {
            // This op is given the logger itself, whereas the object ops in this class log
            // exceptions inside their own thunks.
            var op = new UnityAOT.ActionAsyncOp(callback, new UnityAOT.ActionAsyncOp.OnCallbackException(UnityPlugin.MultiplayerLog.LogCallbackException));
            return op.Validate(MatchmakingServiceManagerPlugin.MatchmakingServiceManager_DeleteMatchTicketAsync(userId, serviceConfigurationId, hopperName, ticketId, UnityAOT.ActionAsyncOp.GenericActionThunk, op.GetHandle()));
        }

        public static UnityAOT.GetObjectAsyncOp<HopperStatisticsResponse> GetHopperStatisticsAsync(int userId, string serviceConfigurationId, string hopperName, UnityAOT.GetObjectAsyncOp<HopperStatisticsResponse>.GetObjectAsyncCallback callback = null)
        {
            var op = new UnityAOT.GetObjectAsyncOp<HopperStatisticsResponse>(callback);
            // This follows the same handle-as-userData pattern as CreateMatchTicketAsync, but with
            // no ticket id or session.
            return op.Validate(MatchmakingServiceManagerPlugin.MatchmakingServiceManager_GetHopperStatisticsAsync(userId, serviceConfigurationId, hopperName, gObjectGetHopperStatisticsAsyncThunk, op.GetHandle()));
        }


        /// <summary>
        /// This field is kept alive for the same reason as the create-ticket thunk field.
        /// </summary>
        static UnityAOT.ObjectResultCallback gObjectGetHopperStatisticsAsyncThunk = new UnityAOT.ObjectResultCallback(ObjectGetHopperStatisticsAsyncThunk);

        [UnityAOT.MonoPInvokeCallback(typeof(UnityAOT.ObjectResultCallback))]
        public static void ObjectGetHopperStatisticsAsyncThunk(uint result, IntPtr lresult, IntPtr userData)
        {
            try
            {
                var op = UnityAOT.AsyncOp<UnityAOT.GetObjectAsyncOp<HopperStatisticsResponse>>.GetMyObject(userData);
                if (op != null)
                {
                    op.Complete(result, lresult);
                    op.FreeHandle();
                }
            }
            catch (Exception e)
            {
                UnityPlugin.MultiplayerLog.LogCallbackException(UnityPlugin.Utils.FormatException(e));
            }
        }

        public static UnityAOT.GetObjectAsyncOp<MatchTicketDetailsResponse> GetMatchTicketDetailsAsync(int userId, string serviceConfigurationId, string hopperName, string ticketId, UnityAOT.GetObjectAsyncOp<MatchTicketDetailsResponse>.GetObjectAsyncCallback callback = null)
        {
            var op = new UnityAOT.GetObjectAsyncOp<MatchTicketDetailsResponse>(callback);
            // The ticket id here picks which ticket's details are returned.
            return op.Validate(MatchmakingServiceManagerPlugin.MatchmakingServiceManager_GetMatchTicketDetailsAsync(userId, serviceConfigurationId, hopperName, ticketId, gObjectGetMatchTicketDetailsAsyncThunk, op.GetHandle()));
        }


        /// <summary>
        /// This field also keeps its delegate reachable while a native completion may still be
        /// pending.
        /// </summary>
        static UnityAOT.ObjectResultCallback gObjectGetMatchTicketDetailsAsyncThunk = new UnityAOT.ObjectResultCallback(ObjectGetMatchTicketDetailsAsyncThunk);

        [UnityAOT.MonoPInvokeCallback(typeof(UnityAOT.ObjectResultCallback))]
        public static void ObjectGetMatchTicketDetailsAsyncThunk(uint result, IntPtr lresult, IntPtr userData)
        {
            try
            {
                var op = UnityAOT.AsyncOp<UnityAOT.GetObjectAsyncOp<MatchTicketDetailsResponse>>.GetMyObject(userData);
                if (op != null)
                {
                    op.Complete(result, lresult);
                    op.FreeHandle();
                }
            }
            catch (Exception e)
            {
                UnityPlugin.MultiplayerLog.LogCallbackException(UnityPlugin.Utils.FormatException(e));
            }
        }

        /// <summary>
        /// Every other member is static, so an instance holds no state.
        /// </summary>
        public MatchmakingServiceManager()
        {
        }
    }
}
