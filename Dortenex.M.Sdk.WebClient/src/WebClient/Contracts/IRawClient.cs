/*
 * Declares low-level HTTP verbs that return the raw HttpResponseMessage, each with string and Uri
 * overloads and optional extra headers as name-value pairs, plus optional content for POST and
 * PUT.
 */
using System;
using System.Collections.Generic;
using Polly;
using System.Threading.Tasks;
using System.Net.Http;

namespace Dortenex.M.Sdk.WebClient.Contracts
{
    public interface IRawClient
    {
        Task<HttpResponseMessage> GetAsync(string uri, IDictionary<string, string> headers = null);

        Task<HttpResponseMessage> GetAsync(Uri uri, IDictionary<string, string> headers = null);

        Task<HttpResponseMessage> PostAsync(string uri, HttpContent content = null, IDictionary<string, string> headers = null);

        Task<HttpResponseMessage> PostAsync(Uri uri, HttpContent content = null, IDictionary<string, string> headers = null);

        Task<HttpResponseMessage> PutAsync(string uri, HttpContent content = null, IDictionary<string, string> headers = null);

        Task<HttpResponseMessage> PutAsync(Uri uri, HttpContent content = null, IDictionary<string, string> headers = null);

        Task<HttpResponseMessage> DeleteAsync(string uri, IDictionary<string, string> headers = null);

        Task<HttpResponseMessage> DeleteAsync(Uri uri, IDictionary<string, string> headers = null);

        /// <summary>
        /// A factory is taken instead of a message, so a new HttpRequestMessage can be built per
        /// send, since one instance cannot be sent twice.
        /// </summary>
        Task<HttpResponseMessage> SendAsync(Func<HttpRequestMessage> messageFactory);
    }
}
