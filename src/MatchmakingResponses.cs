/*
 * Wraps three native matchmaking response objects, each as a class that holds a native pointer and
 * passes it to a plugin function to read each value. Create asks the plugin for a new native
 * object and wraps it, while the nint constructor adopts a pointer obtained elsewhere. Strings and
 * session references are fetched once and kept in fields, but numbers and statuses are read fresh
 * on every access. Dispose, called directly or from the finalizer, releases the native object once
 * and then zeroes the pointer.
 */
namespace Multiplayer {
    // Class <CreateMatchTicketResponse>
    public class CreateMatchTicketResponse :
        UnityAOT.IWrappedObject,
        System.IDisposable
    {
        /// <summary>
        /// Native handle that every property passes to the plugin; zero means nothing is attached
        /// or the object was released.
        /// </summary>
        private nint m_Self;
        private string m_MatchTicketId;

        /// <summary>
        /// Returns null instead of a wrapper when the plugin hands back a zero pointer, so callers
        /// must check the result.
        /// </summary>
        public static CreateMatchTicketResponse Create()
        {
            var self = CreateMatchTicketResponsePlugin.CreateMatchTicketResponse_Create();
            if (self == System.IntPtr.Zero)
            {
                return null;
            }
            return new Multiplayer.CreateMatchTicketResponse(self);
        }
        public long EstimatedWaitTime {
            get {
                // Not cached: each read calls into the plugin with the current handle.
                return CreateMatchTicketResponsePlugin.CreateMatchTicketResponse_EstimatedWaitTime(m_Self);
            }
        }
        public string MatchTicketId {
            get {
                // The cache field goes in by ref, together with a delegate that reads the native
                // string through m_Self.
                return UnityPlugin.Utils.MarshalCachedString(ref m_MatchTicketId, () => {
                    return CreateMatchTicketResponsePlugin.CreateMatchTicketResponse_MatchTicketId(m_Self);
                });
            }
        }
        /// <summary>
        /// Adopts an existing native pointer, which this wrapper then releases in Dispose.
        /// </summary>
        public CreateMatchTicketResponse(nint self)
        {
            SetNativePtr(self);
        }

        /// <summary>
        /// Leaves the wrapper empty until SetNativePtr attaches a handle; Dispose on an empty
        /// wrapper does nothing.
        /// </summary>
        public CreateMatchTicketResponse()
        {
            m_Self = System.IntPtr.Zero;
        }

        /// <summary>
        /// Overwrites the handle without releasing the previous one and without clearing the cached
        /// string, which still belongs to the earlier object.
        /// </summary>
        public void SetNativePtr(nint self)
        {
            m_Self = self;
        }

        public nint GetNativePtr()
        {
            return m_Self;
        }
        /// <summary>
        /// Runs the same release as Dispose; if Dispose was already called, the pointer is zero and
        /// this does nothing.
        /// </summary>
        ~CreateMatchTicketResponse()
        {
            Dispose();
        }
        public void Dispose()
        {
            // The zero check and the reset below make repeat calls harmless: a second Dispose, for
            // example from the finalizer, skips the plugin release.
            if (m_Self != System.IntPtr.Zero)
            {
                CreateMatchTicketResponsePlugin.CreateMatchTicketResponse_Dispose(m_Self);
                m_Self = System.IntPtr.Zero;
            }
        }
    }

    // Class <HopperStatisticsResponse>
    public class HopperStatisticsResponse :
        UnityAOT.IWrappedObject,
        System.IDisposable
    {
        private nint m_Self;
        private string m_HopperName;

        /// <summary>
        /// Same contract as the other Create methods: a zero native pointer yields null.
        /// </summary>
        public static HopperStatisticsResponse Create()
        {
            var self = HopperStatisticsResponsePlugin.HopperStatisticsResponse_Create();
            if (self == System.IntPtr.Zero)
            {
                return null;
            }
            return new Multiplayer.HopperStatisticsResponse(self);
        }
        public long EstimatedWaitTime {
            get {
                return HopperStatisticsResponsePlugin.HopperStatisticsResponse_EstimatedWaitTime(m_Self);
            }
        }
        public string HopperName {
            get {
                return UnityPlugin.Utils.MarshalCachedString(ref m_HopperName, () => {
                    return HopperStatisticsResponsePlugin.HopperStatisticsResponse_HopperName(m_Self);
                });
            }
        }
        /// <summary>
        /// Count of waiting players, read live from the plugin as an unsigned value on each access.
        /// </summary>
        public uint PlayersWaitingToMatch {
            get {
                return HopperStatisticsResponsePlugin.HopperStatisticsResponse_PlayersWaitingToMatch(m_Self);
            }
        }
        public HopperStatisticsResponse(nint self)
        {
            SetNativePtr(self);
        }

        public HopperStatisticsResponse()
        {
            m_Self = System.IntPtr.Zero;
        }

        public void SetNativePtr(nint self)
        {
            m_Self = self;
        }

        public nint GetNativePtr()
        {
            return m_Self;
        }
        ~HopperStatisticsResponse()
        {
            Dispose();
        }
        public void Dispose()
        {
            // As in the other wrappers, zeroing after release keeps the native object from being
            // freed twice.
            if (m_Self != System.IntPtr.Zero)
            {
                HopperStatisticsResponsePlugin.HopperStatisticsResponse_Dispose(m_Self);
                m_Self = System.IntPtr.Zero;
            }
        }
    }

    // Class <MatchTicketDetailsResponse>
    public class MatchTicketDetailsResponse :
        UnityAOT.IWrappedObject,
        System.IDisposable
    {
        private nint m_Self;
        /// <summary>
        /// Session wrappers are created on first read and reused afterwards. A string is cached the
        /// same way.
        /// </summary>
        private ServicesMultiplayerSessionReference m_TargetSession;
        private string m_TicketAttributes;
        private ServicesMultiplayerSessionReference m_TicketSession;

        public static MatchTicketDetailsResponse Create()
        {
            var self = MatchTicketDetailsResponsePlugin.MatchTicketDetailsResponse_Create();
            if (self == System.IntPtr.Zero)
            {
                return null;
            }
            return new Multiplayer.MatchTicketDetailsResponse(self);
        }
        public long EstimatedWaitTime {
            get {
                return MatchTicketDetailsResponsePlugin.MatchTicketDetailsResponse_EstimatedWaitTime(m_Self);
            }
        }
        public Multiplayer.TicketStatus MatchStatus {
            get {
                // The plugin's raw integer is cast directly to TicketStatus, so a value matching
                // no member passes through unchanged.
                return (Multiplayer.TicketStatus)MatchTicketDetailsResponsePlugin.MatchTicketDetailsResponse_MatchStatus(m_Self);
            }
        }
        public Multiplayer.PreserveSessionMode PreserveSession {
            get {
                // Same direct cast, here to PreserveSessionMode.
                return (Multiplayer.PreserveSessionMode)MatchTicketDetailsResponsePlugin.MatchTicketDetailsResponse_PreserveSession(m_Self);
            }
        }
        public ServicesMultiplayerSessionReference TargetSession {
            get {
                // Creates the wrapper lazily. When the plugin returns zero, nothing is cached and
                // null is returned, so the next read asks the plugin again.
                if (m_TargetSession == null)
                {
                    var valuep = MatchTicketDetailsResponsePlugin.MatchTicketDetailsResponse_TargetSession(m_Self);
                    if (valuep != System.IntPtr.Zero)
                    {
                        m_TargetSession = new ServicesMultiplayerSessionReference(valuep);
                    }
                }
                return m_TargetSession;
            }
        }
        public string TicketAttributes {
            get {
                return UnityPlugin.Utils.MarshalCachedString(ref m_TicketAttributes, () => {
                    return MatchTicketDetailsResponsePlugin.MatchTicketDetailsResponse_TicketAttributes(m_Self);
                });
            }
        }
        public ServicesMultiplayerSessionReference TicketSession {
            get {
                if (m_TicketSession == null)
                {
                    // Same lazy pattern as TargetSession, but for the ticket's own session
                    // reference.
                    var valuep = MatchTicketDetailsResponsePlugin.MatchTicketDetailsResponse_TicketSession(m_Self);
                    if (valuep != System.IntPtr.Zero)
                    {
                        m_TicketSession = new ServicesMultiplayerSessionReference(valuep);
                    }
                }
                return m_TicketSession;
            }
        }
        public MatchTicketDetailsResponse(nint self)
        {
            SetNativePtr(self);
        }

        public MatchTicketDetailsResponse()
        {
            m_Self = System.IntPtr.Zero;
        }

        public void SetNativePtr(nint self)
        {
            m_Self = self;
        }

        public nint GetNativePtr()
        {
            return m_Self;
        }
        ~MatchTicketDetailsResponse()
        {
            Dispose();
        }
        public void Dispose()
        {
            if (m_Self != System.IntPtr.Zero)
            {
                // Only the response's native object is released here; the cached session wrappers
                // are left as they are.
                MatchTicketDetailsResponsePlugin.MatchTicketDetailsResponse_Dispose(m_Self);
                m_Self = System.IntPtr.Zero;
            }
        }
    }

}
