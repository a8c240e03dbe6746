/*
 * Checks that the factory-built client exposes a value for every non-string property of
 * IExtendedMClient and the interfaces it extends. It then signs in through the stubbed Hub, reads
 * the API routes and builds an entity link from them.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Dortenex.M.Sdk.WebClient;
using Dortenex.M.Sdk.WebClient.Authentication;
using Xunit;

namespace WebClient.Tests
{
    public class ClientTests
    {
        [Fact]
        public async Task CreateMClient_GivesEverySubClient_AndSignsInToReadTheApi()
        {
            var client = MClientFactory.CreateMClient(new Uri(Hub.Base), new OAuthPasswordGrant { ClientId = "c", ClientSecret = "s", UserName = "u", Password = "p" });
            // Routes every request this client sends through Hub.SendAsync, so the token and /api
            // calls are answered without a network.
            client.SetHttpClientFactory(Hub.Instance);

            // GetInterfaces lists only the inherited interfaces, not the type itself, so Append
            // adds IExtendedMClient. String properties are excluded, so only object-valued members
            // are asserted non-null.
            var members = typeof(IExtendedMClient).GetInterfaces().Append(typeof(IExtendedMClient))
                .SelectMany(i => i.GetProperties()).Where(p => p.PropertyType != typeof(string));
            Assert.All(members, p => Assert.NotNull(p.GetValue(client)));

            await client.TestConnectionAsync();
            var routes = await client.Api.GetApiRoutesAsync();
            // Route hrefs from Hub's /api body are expected verbatim, placeholders intact.
            Assert.Equal(Hub.Base + "/api/entities/{id}{?culture}", routes["entity_by_id"].Uri);
            // Example: id 5 and culture nl-BE expand {id}{?culture} to
            // /api/entities/5?culture=nl-BE.
            Assert.Equal(Hub.Base + "/api/entities/5?culture=nl-BE", (await client.LinkHelper.EntityToLinkAsync(5, new System.Globalization.CultureInfo("nl-BE"))).Uri);
        }
    }
}
