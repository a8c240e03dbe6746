/*
 * Maps data sources both ways, synchronously from SDK object to resource and asynchronously from
 * resource back to SDK object.
 */
using Dortenex.M.Sdk.Contracts.Base;
using Dortenex.M.Sdk.Resources.Base;
using System.Threading.Tasks;

namespace Dortenex.M.Sdk.WebClient.Mappers
{
    internal interface IDataSourceMapper
    {
        DataSourceResource Map(IDataSource ds);

        Task<IDataSource> MapDataSourceAsync(DataSourceResource resource);
    }
}
