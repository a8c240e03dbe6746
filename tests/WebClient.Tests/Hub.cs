/*
 * Acts both as the HTTP handler and as the HttpClient factory for the tests, so the SDK client
 * runs end to end in memory. Requests are matched on path, method and bearer parameter. A POST to
 * /oauth/token gets token "a", and GET /api carrying that bearer gets the route document.
 * Everything else gets 404. Client wires a new extended client to the shared Instance, and Read
 * and Link let tests write resource JSON with single quotes.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Dortenex.M.Base.Web.Api.Models;
using Dortenex.M.Sdk.WebClient;
using Dortenex.M.Sdk.WebClient.Authentication;
using Dortenex.M.Sdk.WebClient.Http;
using Newtonsoft.Json;

namespace WebClient.Tests
{
    /// <summary>
    /// The HTTP answers the mappers need: a token for the password grant and GET /api with the routes.
    /// </summary>
    internal sealed class Hub : HttpMessageHandler, IHttpClientFactory
    {
        /// <summary>
        /// Has no trailing slash; callers append "/api/..." directly.
        /// </summary>
        public const string Base = "http://hub.test";
        /// <summary>
        /// Holds no per-request state, so one instance is shared by every test and client.
        /// </summary>
        public static readonly Hub Instance = new Hub();

        /// <summary>
        /// The route document the client loads from /api. Its three templated hrefs (entity_by_id,
        /// entitydefinition_by_name, datasource_by_name) are the ones the mapper tests expect back
        /// as URIs.
        /// </summary>
        private const string Api = "{\"file_version\":\"4.2.0.0\",\"minimum_sdk_version\":\"1.0.0.0\",\"routes\":{"
            + "\"entity_by_id\":{\"href\":\"" + Base + "/api/entities/{id}{?culture}\",\"templated\":true},"
            + "\"entitydefinition_by_name\":{\"href\":\"" + Base + "/api/entitydefinitions/{name}{?includeConditionalMembers}\",\"templated\":true},"
            + "\"datasource_by_name\":{\"href\":\"" + Base + "/api/datasources/{name}\",\"templated\":true}}}";

        public static IExtendedMClient Client()
        {
            var client = MClientFactory.CreateExtendedClient(new Uri(Base), new OAuthPasswordGrant { ClientId = "c", ClientSecret = "s", UserName = "u", Password = "p" });
            client.SetHttpClientFactory(Instance);
            return client;
        }

        /// <summary>
        /// Every single quote becomes a double quote before parsing, so test JSON cannot contain a
        /// literal apostrophe.
        /// </summary>
        public static T Read<T>(string json) => JsonConvert.DeserializeObject<T>(json.Replace('\'', '"'), RestJsonSerializerSettings.Default);

        public static string Link(string path) => "{'href':'" + Base + "/api/" + path + "'}";

        /// <summary>
        /// Every HttpClient sends through this same handler, with BaseAddress set to the endpoint
        /// asked for.
        /// </summary>
        public HttpClient CreateHttpClient(Uri endpoint, IDelegatingHandlerFactory handlerFactory) => new HttpClient(this) { BaseAddress = endpoint };

        protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            var path = request.RequestUri.AbsolutePath;
            string body = null;
            // Any POST to the token path gets access token "a", regardless of the credentials
            // sent.
            if (path == "/oauth/token" && request.Method == HttpMethod.Post)
                body = "{\"access_token\":\"a\",\"refresh_token\":\"r\"}";
            else if (path == "/api" && request.Headers.Authorization?.Parameter == "a")
                body = Api;

            // Covers /api without bearer "a" and any unknown path. RequestMessage is set on both
            // answers so callers can see which request produced them.
            return Task.FromResult(body == null
                ? new HttpResponseMessage(HttpStatusCode.NotFound) { RequestMessage = request }
                : new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent(body), RequestMessage = request });
        }
    }
}
