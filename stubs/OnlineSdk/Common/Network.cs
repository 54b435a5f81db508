// Stand-in for the online SDK's small network types: connection states, web API tokens, cross-promotion filters.
namespace RentaBex.Common.Plugin.Network
{
    public enum ConnectionState
    {
        DISCONNECTED,
        CONNECTED,
        AWAITING_AUTHENTICATION,
        AUTHENTICATED
    }

    public class AuthenticationTokens
    {
        public string access_token { get; set; }
        public string refresh_token { get; set; }
        /// <summary>"public" before sign-in, "user" after.</summary>
        public string scope { get; set; }
    }

    public enum MoreGamesFilters
    {
        ALL
    }
}
