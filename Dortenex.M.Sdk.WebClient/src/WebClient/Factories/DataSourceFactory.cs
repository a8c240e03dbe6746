/*
 * Adds no members; all behavior is inherited from DataSourceFactoryBase.
 */
using Dortenex.M.Sdk.Models.Factories;

namespace Dortenex.M.Sdk.WebClient.Factories
{
    internal class DataSourceFactory : DataSourceFactoryBase
    {
    }
}
