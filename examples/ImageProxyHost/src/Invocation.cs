// Stands in for the invocation objects the Functions host hands to a function: its FunctionContext,
// HttpRequestData and HttpResponseData, over the app's own service provider.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Security.Claims;
using System.Threading;
using Microsoft.Azure.Functions.Worker;
using Microsoft.Azure.Functions.Worker.Http;

namespace ImageProxyHost
{
    public class HostFunctionContext : FunctionContext
    {
        public HostFunctionContext(IServiceProvider services, string functionName, CancellationToken cancellationToken = default)
        {
            InstanceServices = services;
            FunctionId = functionName;
            CancellationToken = cancellationToken;
        }

        /// <summary>
        /// The initializer runs once per instance, so each context gets its own new GUID as
        /// InvocationId, while FunctionId just holds the function name passed in.
        /// </summary>
        public override string InvocationId { get; } = Guid.NewGuid().ToString();
        public override string FunctionId { get; }
        public override TraceContext TraceContext => null;
        public override BindingContext BindingContext => null;
        public override RetryContext RetryContext => null;
        /// <summary>
        /// InstanceServices is the app's service provider passed to the constructor, so functions
        /// resolve their dependencies from the app's own registrations.
        /// </summary>
        public override IServiceProvider InstanceServices { get; set; }
        public override FunctionDefinition FunctionDefinition => null;
        /// <summary>
        /// Items starts empty for every context, so nothing put there by one invocation is seen by
        /// another.
        /// </summary>
        public override IDictionary<object, object> Items { get; set; } = new Dictionary<object, object>();
        public override IInvocationFeatures Features => null;
        public override CancellationToken CancellationToken { get; }
    }

    public class HostHttpRequestData : HttpRequestData
    {
        public HostHttpRequestData(FunctionContext context, string method, Uri url, HttpHeadersCollection headers) : base(context)
        {
            Method = method;
            Url = url;
            Headers = headers;
        }

        /// <summary>
        /// The body is Stream.Null, so a function reading it gets zero bytes; requests carry no
        /// content, cookies or identities, only method, URL and headers.
        /// </summary>
        public override Stream Body { get; } = Stream.Null;
        public override HttpHeadersCollection Headers { get; }
        public override IReadOnlyCollection<IHttpCookie> Cookies { get; } = Array.Empty<IHttpCookie>();
        public override Uri Url { get; }
        public override IEnumerable<ClaimsIdentity> Identities { get; } = Array.Empty<ClaimsIdentity>();
        public override string Method { get; }

        /// <summary>
        /// The response is tied to the same FunctionContext that this request was built with, and
        /// it starts with status 200 and no headers.
        /// </summary>
        public override HttpResponseData CreateResponse() => new HostHttpResponseData(FunctionContext);
    }

    public class HostHttpResponseData : HttpResponseData
    {
        public HostHttpResponseData(FunctionContext context) : base(context)
        {
        }

        public override HttpStatusCode StatusCode { get; set; } = HttpStatusCode.OK;
        public override HttpHeadersCollection Headers { get; set; } = new();
        /// <summary>
        /// Each response gets its own empty MemoryStream as its body, which the function writes to
        /// or replaces.
        /// </summary>
        public override Stream Body { get; set; } = new MemoryStream();
        /// <summary>
        /// Cookies that a function appends to the response are kept in this HostHttpCookies
        /// instance's All list.
        /// </summary>
        public override HttpCookies Cookies { get; } = new HostHttpCookies();
    }

    public class HostHttpCookies : HttpCookies
    {
        /// <summary>
        /// All keeps every appended cookie in the order it was appended, with no check for
        /// duplicate names.
        /// </summary>
        public List<IHttpCookie> All { get; } = new();

        public override void Append(string name, string value) => All.Add(new HttpCookie(name, value));
        public override void Append(IHttpCookie cookie) => All.Add(cookie);
        /// <summary>
        /// CreateNew returns a cookie whose name and value are both empty strings, for the caller
        /// to fill in.
        /// </summary>
        public override IHttpCookie CreateNew() => new HttpCookie(string.Empty, string.Empty);
    }
}
