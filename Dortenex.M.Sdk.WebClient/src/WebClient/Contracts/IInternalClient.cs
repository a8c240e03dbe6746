/*
 * Declares the internal sending contract, in which callers pass a factory that builds each
 * request, while subscribers can observe created requests and received refresh tokens.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

using Microsoft.Extensions.Caching.Memory;

using Polly;

using Dortenex.M.Sdk.WebClient.Diagnostics;

namespace Dortenex.M.Sdk.WebClient.Contracts
{
    using Dortenex.M.Sdk.WebClient.Http;

    internal interface IInternalClient
    {
        event EventHandler<RequestCreatedEventArgs> RequestCreated;

        event EventHandler<RefreshTokenReceivedEventArgs> RefreshTokenReceived;

        void SetKnownSSoRedirects(IEnumerable<Uri> ssoRedirects);

        /// <summary>
        /// A factory allows a fresh HttpRequestMessage for each send, since one message instance
        /// cannot be sent twice.
        /// </summary>
        Task<HttpResponseMessage> Send(Func<HttpRequestMessage> requestGenerator);
    }
}
