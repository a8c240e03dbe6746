/*
 * Creates an IWebMClient that authenticates with an OAuth password grant built from bound
 * configuration, after checking that all five settings are present. Each GetMClient call creates a
 * new client, and any blank setting makes it throw InvalidOperationException instead.
 */
using System;
using System.Linq;
using GARVIVEX.ProductSync.Common.Configuration;
using Microsoft.Extensions.Options;
using Dortenex.M.Sdk.WebClient;
using Dortenex.M.Sdk.WebClient.Authentication;

namespace GARVIVEX.ProductSync.Common.Client
{
    public class WebMClientFactory : IWebMClientFactory
    {
        private readonly ContentHubClientConfiguration clientConfiguration;

        public WebMClientFactory(IOptions<ContentHubClientConfiguration> options)
        {
            this.clientConfiguration = options.Value;
        }

        public IWebMClient GetMClient()
        {
            if (this.IsCredentialsConfigurationValid()) return this.GetWebMClient();

            throw new InvalidOperationException("Credentials are required");
        }

        private IWebMClient GetWebMClient()
        {
            // Endpoint must be an absolute URI: a non-blank value that is not one makes the Uri
            // constructor throw UriFormatException.
            var endpoint = new Uri(this.clientConfiguration.Endpoint);
            var oAuth = new OAuthPasswordGrant
            {
                ClientId = this.clientConfiguration.ClientId,
                ClientSecret = this.clientConfiguration.ClientSecret,
                UserName = this.clientConfiguration.Username,
                Password = this.clientConfiguration.Password
            };

            var client = MClientFactory.CreateMClient(endpoint, oAuth);
            return client;
        }

        private bool IsCredentialsConfigurationValid()
        {
            // Requires all five values to be non-blank; one null, empty or whitespace value is
            // enough to fail.
            return !new[]
                {
                    this.clientConfiguration.Endpoint, this.clientConfiguration.ClientId,
                    this.clientConfiguration.ClientSecret, this.clientConfiguration.Username,
                    this.clientConfiguration.Password
                }
                .Any(string.IsNullOrWhiteSpace);
        }
    }
}
