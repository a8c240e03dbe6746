/*
 * Sends arbitrary HTTP requests through the client's internal transport. Each verb has a string
 * overload, which validates the URI and hands InternalClient.Send a factory that builds the
 * message, and a Uri overload that converts to the absolute URI string and delegates to it.
 * CreateMessage builds every verb's request, adding the impersonation header and any caller
 * headers. SendAsync lets callers supply their own factory instead.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Dortenex.M.Sdk.Utilities;
using Dortenex.M.Sdk.WebClient.Contracts;

namespace Dortenex.M.Sdk.WebClient.Clients
{
    internal class RawClient : IRawClient
    {
        private readonly IExtendedMClient _client;

        public RawClient(IExtendedMClient client)
        {
            _client = client;
        }

        public Task<HttpResponseMessage> GetAsync(string uri, IDictionary<string, string> headers = null)
        {
            SdkGuard.NotNullOrWhiteSpace(nameof(uri), uri);

            // Send gets a factory rather than a finished message, and each invocation of it builds
            // a new HttpRequestMessage carrying the impersonation header current at that time.
            return _client.InternalClient.Send(() =>
            {
                return CreateMessage(HttpMethod.Get, uri, null, headers);
            });
        }

        public Task<HttpResponseMessage> GetAsync(Uri uri, IDictionary<string, string> headers = null)
        {
            SdkGuard.NotNull(nameof(uri), uri);
            // AbsoluteUri needs an absolute Uri; a relative one throws InvalidOperationException
            // here.
            return GetAsync(uri.AbsoluteUri, headers);
        }

        public Task<HttpResponseMessage> PostAsync(string uri, HttpContent content = null, IDictionary<string, string> headers = null)
        {
            SdkGuard.NotNullOrWhiteSpace(nameof(uri), uri);

            // The same HttpContent instance is attached to every message this factory builds.
            return _client.InternalClient.Send(() =>
            {
                return CreateMessage(HttpMethod.Post, uri, content, headers);
            });
        }

        public Task<HttpResponseMessage> PostAsync(Uri uri, HttpContent content = null, IDictionary<string, string> headers = null)
        {
            SdkGuard.NotNull(nameof(uri), uri);
            return PostAsync(uri.AbsoluteUri, content, headers);
        }

        public Task<HttpResponseMessage> PutAsync(string uri, HttpContent content = null, IDictionary<string, string> headers = null)
        {
            SdkGuard.NotNullOrWhiteSpace(nameof(uri), uri);

            return _client.InternalClient.Send(() =>
            {
                return CreateMessage(HttpMethod.Put, uri, content, headers);
            });
        }

        public Task<HttpResponseMessage> PutAsync(Uri uri, HttpContent content = null, IDictionary<string, string> headers = null)
        {
            SdkGuard.NotNull(nameof(uri), uri);
            return PutAsync(uri.AbsoluteUri, content, headers);
        }

        public Task<HttpResponseMessage> DeleteAsync(string uri, IDictionary<string, string> headers = null)
        {
            SdkGuard.NotNullOrWhiteSpace(nameof(uri), uri);

            return _client.InternalClient.Send(() =>
            {
                return CreateMessage(HttpMethod.Delete, uri, null, headers);
            });
        }

        public Task<HttpResponseMessage> DeleteAsync(Uri uri, IDictionary<string, string> headers = null)
        {
            SdkGuard.NotNull(nameof(uri), uri);
            return DeleteAsync(uri.AbsoluteUri, headers);
        }

        /// <summary>
        /// The caller's factory is passed through unchanged, so its messages get no X-Impersonate
        /// header from this class.
        /// </summary>
        public Task<HttpResponseMessage> SendAsync(Func<HttpRequestMessage> messageFactory)
        {
            SdkGuard.NotNull(nameof(messageFactory), messageFactory);
            return _client.InternalClient.Send(messageFactory);
        }

        private HttpRequestMessage CreateMessage(HttpMethod method, string uri, HttpContent content = null, IDictionary<string, string> headers = null)
        {
            var message = new HttpRequestMessage(method, uri) { Content = content };

            // Null or empty means no impersonation, and no header is added.
            var impersonate = _client.ImpersonatedUsername;
            if (!string.IsNullOrEmpty(impersonate))
            {
                message.Headers.Add("X-Impersonate", impersonate);
            }

            // Caller headers go on the request headers after X-Impersonate; Headers.Add rejects
            // content headers such as Content-Type.
            if (headers != null)
            {
                foreach (var item in headers)
                {
                    message.Headers.Add(item.Key, item.Value);
                }
            }

            return message;
        }
    }
}
