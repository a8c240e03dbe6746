/*
 * Exception carrying the HTTP status code of a failed web API call; it derives directly from
 * Exception.
 */
using System;
using System.Net;

namespace Dortenex.M.Sdk.Exceptions
{
    public class WebApiException : Exception
    {
        public WebApiException(string message, HttpStatusCode statusCode) : base(message)
        {
            StatusCode = statusCode;
        }

        public HttpStatusCode StatusCode { get; private set; }
    }
}
