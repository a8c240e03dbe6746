using Newtonsoft.Json.Linq;
using Dortenex.M.Sdk.Exceptions;
using Dortenex.M.Sdk.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace Dortenex.M.Sdk.WebClient.Http
{
    /// <summary>
    /// Turns a non-success response into a typed exception. A successful response passes through
    /// untouched.
    /// </summary>
    public static class HttpResponseMessageExtensions
    {
        /// <summary>
        /// Returns normally only when the status is 2xx. Any other status always ends in a throw.
        /// </summary>
        public static async Task HandleErrors(this HttpResponseMessage response)
        {
            SdkGuard.NotNull(nameof(response), response);

            if (!response.IsSuccessStatusCode)
            {
                if (response.StatusCode == HttpStatusCode.BadRequest)
                {
                    // A 400 is split out because its body can carry per-field validation errors.
                    await HandleBadRequest(response).ConfigureAwait(false);
                }
                else
                {
                    await HandleGenericError(response).ConfigureAwait(false);
                }
            }
        }

        private static async Task HandleBadRequest(HttpResponseMessage response)
        {
            SdkGuard.NotNull(nameof(response), response);

            // This is only meant to be reached from HandleErrors with a 400 response. Any other
            // status is rejected as a caller error.
            if (response.IsSuccessStatusCode)
            {
                throw new ArgumentException($"{nameof(HandleBadRequest)} can not process successful request (code: { response.StatusCode })");
            }

            if (response.StatusCode != HttpStatusCode.BadRequest)
            {
                throw new ArgumentException(
                    $"{nameof(HandleBadRequest)} can not process request which did not end with following status codes: [{(HttpStatusCode.BadRequest)}]");
            }

            // The content may be the reason phrase rather than the body when the body is blank, so
            // it can fail to parse as JSON.
            var content = await GetResponseContent(response).ConfigureAwait(false);
            var validationFailures = new List<ValidationFailure>();
            // When both the body and the reason phrase are empty, this falls through to the
            // generic validation message.
            if (!string.IsNullOrEmpty(content))
            {
                try
                {
                    // FV APIs error responses 
                    // {"fileCategoryId":["The file type is not accepted, supported types are: image/gif, image/png, image/jpeg, image/tiff, image/vnd.adobe.photoshop, image/vnd.microsoft.icon, image/x-pcx, image/x-ms-bmp, image/bmp, image/x-tiff, image/svg+xml, video/mp4, video/webm, video/3gp, application/x-shockwave-flash, video/x-flv, video/x-matroska, video/mpeg, video/quicktime"]}
                    validationFailures = JObject.Parse(content)
                        .Properties()
                        .Select(p => new ValidationFailure(p.Value.Value<string>(), p.Name))
                        .ToList();
                }
                catch
                {
                    // M APIs error responses 
                    // {"error":"Unknown value on path: $fileCategoryId"}
                    throw new ValidationException(content);
                }
                // This also throws when the object parses with no properties, leaving the list
                // empty. A property whose value is not a string makes Value<string> throw, which
                // is caught above, so the raw content is used as the message instead.
                throw new ValidationException("One or more validation errors were detected.", validationFailures);
            }
            throw new ValidationException("An unspecified error occurred.");
        }

        /// <summary>
        /// Maps 403 and 404 to dedicated exceptions. Every other failure becomes a WebApiException
        /// that carries the status code.
        /// </summary>
        private static async Task HandleGenericError(HttpResponseMessage response)
        {
            if (response.IsSuccessStatusCode)
            {
                throw new ArgumentException($"{nameof(HandleGenericError)} can not process successful request (code: { response.StatusCode })");
            }

            var content = await GetResponseContent(response).ConfigureAwait(false);
            string errorMessage = null;

            if (!string.IsNullOrWhiteSpace(content))
            {
                try
                {
                    // FV APIs error responses are in ExceptionMessage property
                    // {"ExceptionMessage":"Error generating boundary to upload file catDir.json, ensure that the file is valid","ExceptionType":"Dortenex.M.Service.Media.Exceptions.ParseBoundaryErrorException","StackTrace":"   at Dortenex.M.Service.Media.Extensions.HttpRequestExtensions.<>c__DisplayClass10_0.<<ReadParts>b__0>d.MoveNext() in file_path"}
                    // M APIs error responses are in Message property
                    // {"Message":"An error has occurred."}
                    var errorContent = JToken.Parse(content);
                    // ExceptionMessage takes priority over Message. A body that is valid JSON but
                    // not an object, such as an array, throws on the indexer and is swallowed
                    // below.
                    errorMessage = errorContent["ExceptionMessage"]?.Value<string>() ?? errorContent["Message"]?.Value<string>();
                }
                catch
                {
                    // Do nothing. We can't parse the content, so we will just return the original raw exception
                }
            }

            // Falls back to the raw content, which may be a reason phrase. It stays null only when
            // there is neither a body nor a reason phrase.
            errorMessage = errorMessage ?? content;

            if (response.StatusCode == HttpStatusCode.Forbidden)
            {
                // The default text is used only when there is no body and no reason phrase.
                throw new ForbiddenException(errorMessage ?? "Insufficient privileges or resource in use");
            }

            if (response.StatusCode == HttpStatusCode.NotFound)
            {
                throw new NotFoundException(errorMessage ?? "Resource can not be found");
            }

            string message;
            if (errorMessage != null)
            {
                // Example for a 409 with the message "x": "An error has occurred (Conflict - 409).
                // Message: x".
                message = $"An error has occurred ({response.StatusCode.ToString()} - {(int)response.StatusCode}). Message: {errorMessage}";
            }
            else if (response.StatusCode == HttpStatusCode.Conflict)
            {
                message = $"Conflict in the parameter value or name ({response.StatusCode.ToString()} - {(int)response.StatusCode}).";
            }
            else
            {
                message = $"An error has occurred without further information ({response.StatusCode.ToString()} - {(int)response.StatusCode}).";
            }

            throw new WebApiException(message, response.StatusCode);
        }

        /// <summary>
        /// Returns the body text. If the body is blank, it returns the reason phrase instead, and
        /// null if both are blank, so callers can treat null as "nothing to show".
        /// </summary>
        private static async Task<string> GetResponseContent(HttpResponseMessage response)
        {
            string content = null;
            if (response.Content != null)
            {
                content = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
            }

            // Some M APIs return JSON response without 'Content-Type' response header set
            // And thus, we will return the response as the server has provided, without parsing it.
            if (string.IsNullOrWhiteSpace(content))
            {
                content = string.IsNullOrWhiteSpace(response.ReasonPhrase) ? null : response.ReasonPhrase;
            }

            return content;
        }
    }
}
