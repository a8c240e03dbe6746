/*
 * Creates Dataverse ServiceClient instances from bound configuration after checking that the
 * endpoint, client id and secret are all set. Each GetClient call builds a new ServiceClient from
 * a client-secret connection string, and any blank setting makes it throw
 * InvalidOperationException instead.
 */
using System;
using System.Linq;
using GARVIVEX.ProductSync.Common.Configuration;
using Microsoft.Extensions.Options;
using Microsoft.PowerPlatform.Dataverse.Client;
using IDataverseClientFactory = GARVIVEX.ProductSync.Common.Client.IDataverseClientFactory;

namespace GARVIVEX.ProductSync.Common.Client
{
    public class DataverseClientFactory : IDataverseClientFactory
    {
        private readonly DataverseClientConfiguration clientConfiguration;

        public DataverseClientFactory(IOptions<DataverseClientConfiguration> options)
        {
            this.clientConfiguration = options.Value;
        }

        public ServiceClient GetClient()
        {
            if (this.IsCredentialsConfigurationValid()) return this.GetServiceClient();

            throw new InvalidOperationException("Credentials are required");
        }

        private ServiceClient GetServiceClient()
        {
            // RequireNewInstance=false lets the SDK reuse an already open connection for the same
            // connection string, and SkipDiscovery=true makes it use the Url as given.
            return new ServiceClient("Url=" + this.clientConfiguration.Endpoint +
                                     ";AuthType=ClientSecret;ClientId=" + this.clientConfiguration.ClientId +
                                     ";ClientSecret=" + this.clientConfiguration.ClientSecret +
                                     ";RequireNewInstance=false;SkipDiscovery=true");
        }

        private bool IsCredentialsConfigurationValid()
        {
            // Valid only when none of the three values is null, empty or whitespace.
            return !new[]
                    {this.clientConfiguration.Endpoint, this.clientConfiguration.ClientId, this.clientConfiguration.ClientSecret}
                .Any(string.IsNullOrWhiteSpace);
        }
    }
}
