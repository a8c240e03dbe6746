/*
 * Creates a fetch job on the server by validating the request, mapping it to the API model,
 * posting it as JSON to the fetch-jobs route and reading the new job's id back from the Location
 * header of the response.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Dortenex.M.Base.Web.Api.Models;
using Dortenex.M.Sdk.Clients;
using Dortenex.M.Sdk.Contracts.Jobs;
using Dortenex.M.Sdk.Exceptions;
using Dortenex.M.Dam.Web.Api.Models;
using Dortenex.M.Sdk.Utilities;
using Dortenex.M.Sdk.WebClient.Http;
using Dortenex.M.Sdk.WebClient.Mappers;

namespace Dortenex.M.Sdk.WebClient.Clients
{
    internal class JobsClient : IJobsclient
    {
        private readonly IExtendedMClient _client;

        public JobsClient(IExtendedMClient client)
        {
            _client = client;
        }

        public async Task<long> CreateFetchJobAsync(IFetchJobRequest request)
        {
            SdkGuard.NotNull(nameof(request), request);

            request.Validate();

            var fetchJob = await FetchJobMapper.MapAsync(_client, request).ConfigureAwait(false);

            var fetchJobsLink = await _client.LinkHelper.FetchJobsToLinkAsync().ConfigureAwait(false);

            var response = await _client.Raw.PostAsync(fetchJobsLink.Uri, new JsonContent(fetchJob), null).ConfigureAwait(false);

            await response.HandleErrors().ConfigureAwait(false);

            // The Location header is cast to a Link and matched against the fetchjobs_by_id
            // template; an id that cannot be parsed as a positive long makes the helper throw
            // ArgumentException.
            var fetchJobId = await _client.LinkHelper.IdFromFetchJobsAsync((Link)response.Headers.Location).ConfigureAwait(false);

            // fetchJobId can be null here only when the cast Location produced a null link,
            // because the helper otherwise either returns a positive id or throws.
            if (fetchJobId == null)
            {
                throw new InternalException("Fetch job result did not contain an id.");
            }

            return fetchJobId.Value;
        }
    }
}
