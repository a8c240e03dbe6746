/*
 * Sits in the HTTP pipeline in front of an HttpClientHandler that does not use cookies, and logs
 * each request before it is sent and each response after it arrives. DiagnosticsClient.HttpLogging
 * is read on every call: Minimal writes one line with the method and URI or the status, Full
 * writes headers and content over several lines, and any other value writes nothing.
 */
using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Dortenex.M.Sdk.WebClient.Diagnostics;

namespace Dortenex.M.Sdk.WebClient.Http
{
    internal class LoggingMessageHandler : DelegatingHandler
    {
        /// <summary>
        /// With cookies disabled, the inner handler neither adds nor stores cookies between
        /// requests.
        /// </summary>
        public LoggingMessageHandler() : base(new HttpClientHandler { UseCookies = false })
        {
        }

        /// <summary>
        /// If sending throws, no response is logged.
        /// </summary>
        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, System.Threading.CancellationToken cancellationToken)
        {
            // LOG REQUEST
            await LogRequest(request).ConfigureAwait(false);

            // CALL API
            HttpResponseMessage response = await base.SendAsync(request, cancellationToken).ConfigureAwait(false);

            // LOG RESPONSE
            await LogResponse(response).ConfigureAwait(false);

            // RESULT
            return response;
        }

        private Task LogRequest(HttpRequestMessage request)
        {
            if (DiagnosticsClient.HttpLogging == HttpLogging.Minimal)
            {
                // The message is passed as a delegate, so the logger decides whether it is ever
                // built.
                DiagnosticsClient.Logger.Debug(() => $"Http request: {request.Method} {request.RequestUri}");
            }
            else if (DiagnosticsClient.HttpLogging == HttpLogging.Full)
            {
                // SendAsync awaits the returned task before the request goes out.
                return DiagnosticsClient.Logger.DebugAsync(async () =>
                {
                    StringBuilder sb = new StringBuilder();
                    sb.AppendLine("Http request:");
                    sb.AppendLine($"\tMethod: {request.Method}");
                    sb.AppendLine($"\tUri: {request.RequestUri}");
                    sb.AppendLine(CreateHeadersOverview(request.Headers));

                    // A null Content gives null here, which is logged as "none".
                    string content = await GetContentsAsString(request.Content).ConfigureAwait(false);
                    sb.AppendLine($"\tContent: {content ?? "none"}");

                    return sb.ToString();
                });
            }

            return Task.CompletedTask;
        }

        private Task LogResponse(HttpResponseMessage response)
        {
            if (DiagnosticsClient.HttpLogging == HttpLogging.Minimal)
            {
                // For example, a 404 is logged as "Http response: NotFound (404)".
                DiagnosticsClient.Logger.Debug(() => $"Http response: {response.StatusCode} ({(int)response.StatusCode})");
            }
            else if (DiagnosticsClient.HttpLogging == HttpLogging.Full)
            {
                return DiagnosticsClient.Logger.DebugAsync(async () =>
                {
                    StringBuilder sb = new StringBuilder();
                    sb.AppendLine("Http response:");
                    sb.AppendLine($"\tStatus: {response.StatusCode} ({(int)response.StatusCode})");
                    sb.AppendLine(CreateHeadersOverview(response.Headers));

                    string content = await GetContentsAsString(response.Content).ConfigureAwait(false);
                    sb.AppendLine($"\tContent: {content ?? "none"}");

                    return sb.ToString();
                });
            }

            return Task.CompletedTask;
        }

        private static async Task<string> GetContentsAsString(HttpContent content)
        {
            if (content == null)
            {
                return null;
            }

            return await content.ReadAsStringAsync().ConfigureAwait(false);
        }

        private string CreateHeadersOverview(System.Net.Http.Headers.HttpHeaders headers)
        {
            if (headers == null)
            {
                // Null headers produce a single "Headers: none" line instead of a list.
                return $"\tHeaders: none";
            }

            StringBuilder sb = new StringBuilder();
            sb.AppendLine($"\tHeaders: ");
            foreach (var header in headers)
            {
                if (header.Key != null && header.Value != null)
                {
                    // Authorization is matched case-insensitively and always written as "***";
                    // other headers join several values with ", ".
                    var value = string.Equals(header.Key, "Authorization", StringComparison.OrdinalIgnoreCase)
                        ? "***"
                        : string.Join(", ", header.Value);
                    sb.AppendLine($"\t\t{header.Key}: {value}");
                }
            }

            return sb.ToString();
        }
    }
}
