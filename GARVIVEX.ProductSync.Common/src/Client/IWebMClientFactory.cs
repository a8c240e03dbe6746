/*
 * Abstraction that hands out a configured IWebMClient for injection.
 */
using Dortenex.M.Sdk.WebClient;

namespace GARVIVEX.ProductSync.Common.Client
{
    public interface IWebMClientFactory
    {
        IWebMClient GetMClient();
    }
}
