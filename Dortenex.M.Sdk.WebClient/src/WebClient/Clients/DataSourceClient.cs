/*
 * Performs create, read, update and delete on data sources over the web API. Each method resolves
 * a URI through the client's link helper, sends a raw HTTP request and passes the response to
 * HandleErrors. Reads deserialize JSON resources. Writes serialize the IDataSource itself as the
 * request body, while the single-item read converts its resource through the mapper.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using Dortenex.M.Sdk.Clients;
using Dortenex.M.Sdk.Contracts.Base;
using Dortenex.M.Sdk.Resources.Base;
using Dortenex.M.Sdk.Utilities;
using Dortenex.M.Sdk.WebClient.Http;
using Dortenex.M.Sdk.WebClient.Mappers;

namespace Dortenex.M.Sdk.WebClient.Clients
{
    internal class DataSourceClient : IDataSourcesClient
    {
        private readonly IExtendedMClient _client;
        private readonly IDataSourceMapper _mapper;

        public DataSourceClient(IExtendedMClient client, IDataSourceMapper mapper)
        {
            _client = client;
            _mapper = mapper;
        }

        public async Task<IList<string>> GetAllAsync()
        {
            var link = await _client.LinkHelper.DataSourcesLinkAsync().ConfigureAwait(false);
            var response = await _client.Raw.GetAsync(link.Uri).ConfigureAwait(false);
            await response.HandleErrors().ConfigureAwait(false);
            // Only each item's name is kept from the collection resource, so callers need GetAsync
            // per name for full details.
            return (await response.Content.ReadAsJsonAsync<DataSourceCollectionResource>().ConfigureAwait(false)).Items.Select(item => item.Name).ToList();
        }

        public async Task<IDataSource> GetAsync(string name)
        {
            SdkGuard.NotNullOrWhiteSpace(nameof(name), name);
            var link = await _client.LinkHelper.DataSourceToLinkAsync(name).ConfigureAwait(false);
            var response = await _client.Raw.GetAsync(link.Uri).ConfigureAwait(false);
            // This is checked before HandleErrors so that an unknown name yields null rather than
            // going through error handling. Every other status, including other error codes,
            // continues below.
            if (response.StatusCode == HttpStatusCode.NotFound)
                return null;

            await response.HandleErrors().ConfigureAwait(false);

            var resource = await response.Content.ReadAsJsonAsync<DataSourceResource>().ConfigureAwait(false);

            // The mapper turns the wire resource into the contract type. The write methods skip
            // this step and post the IDataSource object directly as JSON.
            return await _mapper.MapDataSourceAsync(resource).ConfigureAwait(false);
        }

        public async Task CreateAsync(IDataSource dataSource)
        {
            SdkGuard.NotNull(nameof(dataSource), dataSource);
            var link = await _client.LinkHelper.DataSourcesLinkAsync().ConfigureAwait(false);
            // The new data source is posted to the collection link, not to a per-name link, and
            // its name travels only inside the JSON body.
            var response = await _client.Raw.PostAsync(link.Uri, new JsonContent(dataSource)).ConfigureAwait(false);
            await response.HandleErrors().ConfigureAwait(false);
        }

        public async Task UpdateAsync(IDataSource dataSource)
        {
            SdkGuard.NotNull(nameof(dataSource), dataSource);
            // The target URI is built from dataSource.Name. Only dataSource itself was
            // null-checked, so the name is not validated here.
            var link = await _client.LinkHelper.DataSourceToLinkAsync(dataSource.Name).ConfigureAwait(false);
            var response = await _client.Raw.PutAsync(link.Uri, new JsonContent(dataSource)).ConfigureAwait(false);
            await response.HandleErrors().ConfigureAwait(false);
        }

        public async Task DeleteAsync(string name)
        {
            SdkGuard.NotNullOrWhiteSpace(nameof(name), name);
            var link = await _client.LinkHelper.DataSourceToLinkAsync(name).ConfigureAwait(false);
            var response = await _client.Raw.DeleteAsync(link.Uri).ConfigureAwait(false);
            await response.HandleErrors().ConfigureAwait(false);
        }
    }
}
