using Dortenex.M.Sdk.Clients;
using Dortenex.M.Sdk.Utilities;
using Dortenex.M.Sdk.WebClient.Contracts;
using System;

using Dortenex.M.Sdk.WebClient.Http;
using System.Threading.Tasks;
using System.Net.Http.Headers;
using Dortenex.M.Sdk.WebClient.Authentication;
using Dortenex.M.Sdk.Exceptions;
using Dortenex.M.Sdk.WebClient.Clients;
using Dortenex.M.Framework.Essentials.LoadOptions;
using System.Net.Http;
using System.Net;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using Dortenex.M.Sdk.Factories;
using Dortenex.M.Sdk.WebClient.Diagnostics;
using Dortenex.M.Sdk.WebClient.Factories;
using Dortenex.M.Sdk.WebClient.Mappers;
using Dortenex.M.Sdk.WebClient.Models.Upload;
using Dortenex.M.Sdk.WebClient.Versioning;

namespace Dortenex.M.Sdk.WebClient
{
    /// <summary>
    /// Entry point that exposes all available operations from the Content Hub Web Api.
    /// </summary>
    /// <example>
    /// The following sample illustrates how to instantiate and configure an <see cref="IWebMClient"/>.
    /// <code>
    /// IWebMClient client = new WebMClient(new Uri("http://localhost/api/")) 
    /// {
    ///     ApplicationName = "Your Application Name",
    ///     ApplicationVersion = new Version(1, 0)
    /// };
    /// 
    /// await client.Authentication.LogInWithLowPrivilegesAsync("client-name", "secret", "workflow-client-name", "workflow-client-secret");
    /// </code>
    /// </example>
    /// <seealso cref="IMClient"/>
    public interface IWebMClient : IMClient
    {
        /// <summary>
        /// An event that is executed each time a request to the Web Api is created. This will include any nested request that is issued due to the authentication policy.
        /// </summary>
        event EventHandler<RequestCreatedEventArgs> RequestCreated;

        /// <summary>
        /// An event that is executed each time a refresh token is received from the server when the WithAuthentication policy is enabled.
        /// </summary>
        event EventHandler<RefreshTokenReceivedEventArgs> RefreshTokenReceived;

        /// <summary>
        /// Gets the name of the currently impersonated user. If no impersonation is active, an empty string is returned.
        /// </summary>
        string ImpersonatedUsername { get; }

        /// <summary>
        /// The API client is the main entry point for all operations against the WCM REST services and includes methods/properties such as Search,  Queries, EntityDefinitions, IAuthentication (<see cref="IAuthentication"/>) etc.
        /// </summary>
        /// <seealso cref="IApiClient"/>
        IApiClient Api { get; }

        /// <summary>
        /// A raw client to perform operations against endpoints not known to the client. Mind that using this client will bypass versioning checks!
        /// </summary>
        IRawClient Raw { get; }

        /// <summary>
        /// The package client for installing and uninstalling Content Hub configuration packages.
        /// </summary>
        IPackageClient Package { get; }

        /// <summary>
        /// The link helper is an abstraction that allows resolving any  of the Content Hub links.
        /// </summary>
        ILinkHelper LinkHelper { get; }

        /// <summary>
        /// The upload client for performing an upload to the Content Hub server.
        /// </summary>
        IUploadClient Uploads { get; }

        /// <summary>
        /// Configures an alternative for the internal <see cref="HttpClient"/> factory.
        /// <para>Mind that the typed client (e.g. WEBMClient) is not a singleton. Ensure that any factory implementations are thread safe!</para>
        /// </summary>
        void SetHttpClientFactory(IHttpClientFactory factory);

        /// <summary>
        /// Configures an alternative for the internal <see cref="System.Net.Http.DelegatingHandler"/> factory.
        /// <para>Mind that the typed client (e.g. WEBMClient) is not a singleton. Ensure that any factory implementations are thread safe!</para>
        /// </summary>
        void SetDelegatingHandlerFactory(IDelegatingHandlerFactory factory);

        /// <summary>
        /// Configures the hosts for which the client should actively update cookie collections to for successful SSO redirects.
        /// </summary>
        [System.Obsolete("Calling this method is no longer required for Content Hub >= 3.3 and it will be removed in a future release.")]
        void SetKnownSSoRedirects(IEnumerable<Uri> ssoRedirects);

        /// <summary>
        /// Tests the connection to the server to ensure that the connection url is valid.
        /// </summary>
        /// <returns></returns>
        Task TestConnectionAsync();
    }
}
