namespace Dortenex.M.Sdk.WebClient.Diagnostics
{
    /// <summary>
    /// How much of each HTTP exchange the client logs.
    /// </summary>
    public enum HttpLogging
    {
        /// <summary>
        /// No http logging.
        /// </summary>
        None,

        /// <summary>
        /// Log the outgoing http method and url, and the incoming http status and reason phrase.
        /// </summary>
        Minimal,

        /// <summary>
        /// Log the outgoing and incoming http methods, urls, headers and the contents if available.
        /// </summary>
        Full
    }
}
