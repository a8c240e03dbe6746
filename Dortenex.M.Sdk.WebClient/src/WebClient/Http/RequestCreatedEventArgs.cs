using System.Net.Http;

namespace Dortenex.M.Sdk.WebClient.Http
{
    /// <summary>
    /// Contains <see cref="HttpRequestMessage"/> data.
    /// </summary>
    public class RequestCreatedEventArgs
    {
        /// <summary>
        /// The request.
        /// </summary>
        public HttpRequestMessage Request { get; }

        /// <summary>
        /// Constructs new a instance of <see cref="RequestCreatedEventArgs"/>.
        /// </summary>
        /// <param name="request"></param>
        public RequestCreatedEventArgs(HttpRequestMessage request)
        {
            // Holds the request as it was passed in; handlers can inspect or change it before it
            // is sent.
            Request = request;
        }
    }
}
