// Does the Functions host's part for GARVIVEX.ImageProxy: builds the app's host as its Program
// does (without running it), listens on http://127.0.0.1:{Port} (setting Port, default 7071) and
// polls the mappings container every MappingsPollSeconds (default 5). Settings come from
// environment variables and the command line, e.g. --GraphQLClient:BaseUrl=http://127.0.0.1:5080.
using System;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Azure.Functions.Worker.Http;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

namespace ImageProxyHost
{
    public static class Program
    {
        public static async Task Main(string[] args)
        {
            // The app's own host builder is reused, with environment variables added and then the
            // command line, so a command-line key such as --Port wins over an environment variable
            // of the same name. The host is built but never started, and only its services are
            // used.
            using var host = GARVIVEX.ImageProxy.Program.CreateHostBuilder()
                .ConfigureAppConfiguration(c => c.AddEnvironmentVariables().AddCommandLine(args))
                .ConfigureLogging(l => l.AddSimpleConsole(o => o.SingleLine = true))
                .Build();
            var configuration = host.Services.GetRequiredService<IConfiguration>();
            var logger = host.Services.GetRequiredService<ILoggerFactory>().CreateLogger("ImageProxyHost");
            // A single FunctionHost is shared by the mappings poller and every request.
            var functions = new FunctionHost(host.Services);
            using var stop = new CancellationTokenSource();
            // Setting e.Cancel stops Ctrl+C from killing the process; the token is cancelled
            // instead, so Main can leave its loop and dispose the host.
            Console.CancelKeyPress += (_, e) => { e.Cancel = true; stop.Cancel(); };

            var listener = new HttpListener();
            listener.Prefixes.Add($"http://127.0.0.1:{configuration["Port"] ?? "7071"}/");
            listener.Start();
            // Stopping the listener makes the pending GetContextAsync throw, and the filtered
            // catch below turns that into the loop's exit.
            stop.Token.Register(listener.Stop);
            logger.LogInformation("Listening on {Prefix}", listener.Prefixes.First());
            // Polling runs without being awaited. int.Parse throws on a non-numeric
            // MappingsPollSeconds before any request is taken.
            _ = PollMappingsAsync(functions, TimeSpan.FromSeconds(int.Parse(configuration["MappingsPollSeconds"] ?? "5")), logger, stop.Token);

            while (!stop.IsCancellationRequested)
            {
                HttpListenerContext context;
                // Errors while no stop has been asked for are not caught, so they end Main.
                try { context = await listener.GetContextAsync(); }
                catch (Exception) when (stop.IsCancellationRequested) { break; }
                // Each request is served without being awaited, so several can run at once while
                // the loop goes back to listening.
                _ = ServeAsync(functions, context, logger);
            }
        }

        private static async Task PollMappingsAsync(FunctionHost functions, TimeSpan interval, ILogger logger, CancellationToken cancellationToken)
        {
            while (!cancellationToken.IsCancellationRequested)
            {
                // A failed scan is logged and tried again after the next delay. Once a stop has
                // been asked for, the exception is not caught and ends the polling task.
                try { await functions.ScanMappingsAsync(cancellationToken); }
                catch (Exception e) when (!cancellationToken.IsCancellationRequested) { logger.LogError(e, "Scanning the mappings container failed"); }
                // A cancelled delay is swallowed, and the while condition then ends the loop.
                try { await Task.Delay(interval, cancellationToken); }
                catch (OperationCanceledException) { }
            }
        }

        private static async Task ServeAsync(FunctionHost functions, HttpListenerContext context, ILogger logger)
        {
            try
            {
                // HttpListener returns repeated values of a header as one comma-joined string per
                // key.
                var headers = new HttpHeadersCollection(context.Request.Headers.AllKeys.Select(k =>
                    new System.Collections.Generic.KeyValuePair<string, string>(k, context.Request.Headers[k])));
                var response = await functions.InvokeAsync(context.Request.HttpMethod, context.Request.Url, headers);
                context.Response.StatusCode = (int)response.StatusCode;
                // A response header with several values is sent as one header with its values
                // joined by commas.
                foreach (var header in response.Headers)
                    context.Response.Headers[header.Key] = string.Join(",", header.Value);
                if (response.Body != null)
                    await response.Body.CopyToAsync(context.Response.OutputStream);
            }
            catch (Exception e)
            {
                logger.LogError(e, "Function failed");
                // Any failure, including one thrown by the function, is logged and answered with
                // 500. The finally block then closes the response in every case.
                context.Response.StatusCode = 500;
            }
            finally
            {
                context.Response.Close();
            }
        }
    }
}
