/*
 * Abstraction that hands out a configured Dataverse ServiceClient for injection.
 */
using Microsoft.PowerPlatform.Dataverse.Client;

namespace GARVIVEX.ProductSync.Common.Client
{
    public interface IDataverseClientFactory
    {
        ServiceClient GetClient();
    }
}
