/*
 * Hosts the content hub app inside the test process for xUnit, starting and stopping it through
 * IAsyncLifetime. It hands out web clients that log in with the OAuth password grant at the hub's
 * address.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Dortenex.M.Sdk.WebClient;
using Dortenex.M.Sdk.WebClient.Authentication;
using Microsoft.AspNetCore.Builder;
using Xunit;

namespace SdkClient.Tests
{
    /// <summary>The content hub stand-in, started in the test process on a free port.</summary>
    public sealed class Hub : IAsyncLifetime
    {
        private readonly WebApplication _app;

        public Hub() : this(Array.Empty<string>()) { }

        /// <summary>
        /// Port 0 lets the operating system choose the port, so Endpoint only holds a real address
        /// after InitializeAsync has started the app.
        /// </summary>
        internal Hub(params string[] settings) => _app = ContentHub.Program.Create(settings.Append("--urls=http://127.0.0.1:0").ToArray());

        public Uri Endpoint => new Uri(_app.Urls.First());

        /// <summary>
        /// Logs in as Administrator unless a test passes other credentials, for example to check a
        /// refused login.
        /// </summary>
        public IWebMClient Client(string user = "Administrator", string password = "Admin!23") =>
            MClientFactory.CreateMClient(Endpoint, new OAuthPasswordGrant { ClientId = "SdkClient", ClientSecret = "SdkSecret", UserName = user, Password = password });

        public Task InitializeAsync() => _app.StartAsync();

        public async Task DisposeAsync()
        {
            await _app.StopAsync();
            await _app.DisposeAsync();
        }
    }
}
