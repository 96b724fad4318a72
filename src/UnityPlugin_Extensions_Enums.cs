/*
 * Defines status, metric and host-name enums, most of them numbered implicitly from zero.
 */
namespace Multiplayer
{
    public enum GameChatDiagnosticsTraceLevel
    {
        Off,
        Error,
        Warning,
        Info,
        Verbose
    }

    public enum MatchmakingStatus
    {
        Unknown,
        None,
        Searching,
        Expired,
        Found,
        Canceled
    };

    /// <summary>
    /// Unlike MatchmakingStatus, these names carry fixed values, including negatives. Found is 1
    /// here but 4 there, so casting one enum to the other mismatches.
    /// </summary>
    public enum MatchStatus
    {
        Canceled = -15,
        Expired = -16,
        Found = 1,
        None = -1,
        Searching = 0,
    };

    public enum MultiplayMetrics
    {
        Unknown,
        BandwidthUp,
        BandwidthDown,
        Bandwidth,
        Latency
    };

    public enum HostNameType
    {
        DomainName = 0,
        Ipv4 = 1,
        Ipv6 = 2,
        Bluetooth = 3,
    };

}
