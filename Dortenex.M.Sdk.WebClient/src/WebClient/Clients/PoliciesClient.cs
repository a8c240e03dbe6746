/*
 * Reads and writes policies through one policy link per related id, obtained from
 * PolicyToLinkAsync. The two getters share GetPolicyAsync and then pass the raw PolicyResource to
 * the injected mapper. The mapper builds either a user group policy or a user policy from it.
 * UpdateAsync runs the other way: the mapper turns the policy into a resource, the policy's
 * related id selects the link, and the resource is posted there.
 */
using Dortenex.M.Base.Web.Api.Models;
using Dortenex.M.Sdk.Clients;
using Dortenex.M.Sdk.Contracts.Policies;
using Dortenex.M.Sdk.Resources.Base;
using PolicyResource = Dortenex.M.Sdk.Resources.Base.PolicyResource;
using Dortenex.M.Sdk.Utilities;
using Dortenex.M.Sdk.WebClient.Http;
using Dortenex.M.Sdk.WebClient.Mappers;
using System;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace Dortenex.M.Sdk.WebClient.Clients
{
    internal class PoliciesClient : IPoliciesClient
    {
        private readonly IExtendedMClient _client;
        private readonly IPolicyMapper _mapper;

        public PoliciesClient(IExtendedMClient client, IPolicyMapper policyMapper)
        {
            SdkGuard.NotNull(nameof(client), client);
            _client = client;
            _mapper = policyMapper;
        }

        /// <inheritdoc />
        public async Task<IUserGroupPolicy> GetUserGroupPolicyAsync(long userGroupId)
        {
            SdkGuard.ValidId(nameof(userGroupId), userGroupId);

            // When no policy exists, GetPolicyAsync returns null and that null is passed straight
            // to the mapper.
            PolicyResource resource = await GetPolicyAsync(userGroupId).ConfigureAwait(continueOnCapturedContext: false);
            return await _mapper.MapToUserGroupPolicyAsync(resource).ConfigureAwait(continueOnCapturedContext: false);
        }

        /// <inheritdoc />
        public async Task<IUserPolicy> GetUserPolicyAsync(long userId)
        {
            SdkGuard.ValidId(nameof(userId), userId);

            PolicyResource resource = await GetPolicyAsync(userId).ConfigureAwait(continueOnCapturedContext: false);
            return await _mapper.MapToUserPolicyAsync(resource).ConfigureAwait(continueOnCapturedContext: false);
        }

        /// <inheritdoc />
        public async Task UpdateAsync(IPolicy policy)
        {
            SdkGuard.NotNull(nameof(policy), policy);

            // Mapping runs before the related id check, so a policy without a related id is still
            // mapped before the InvalidOperationException is thrown.
            PolicyResource policyResource = await _mapper.MapToResourceAsync(policy).ConfigureAwait(continueOnCapturedContext: false);
            long? relatedId = policy.GetRelatedId();
            if (!relatedId.HasValue)
            {
                throw new InvalidOperationException("The id of the entity which this policy relates to cannot be null.");
            }

            // The same link that the getters read from is used as the POST target.
            Link url = await _client.LinkHelper.PolicyToLinkAsync(relatedId.Value).ConfigureAwait(continueOnCapturedContext: false);
            JsonContent content = new JsonContent(policyResource);
            // The response body of the POST is not read; only errors surface, through
            // HandleErrors.
            await (await _client.Raw.PostAsync(url.Uri, content).ConfigureAwait(continueOnCapturedContext: false)).HandleErrors().ConfigureAwait(continueOnCapturedContext: false);
        }

        /// <summary>
        /// Fetches the policy resource for an id, returning null on 404 and raising through
        /// HandleErrors for other failures.
        /// </summary>
        private async Task<PolicyResource> GetPolicyAsync(long id)
        {
            Link validLink = await _client.LinkHelper.PolicyToLinkAsync(id).ConfigureAwait(continueOnCapturedContext: false);
            HttpResponseMessage response = await _client.Raw.GetAsync(validLink.Uri).ConfigureAwait(continueOnCapturedContext: false);
            // The 404 check must come before HandleErrors so that a missing policy yields null
            // instead of an exception.
            if (response.StatusCode == HttpStatusCode.NotFound)
            {
                return null;
            }

            await response.HandleErrors().ConfigureAwait(continueOnCapturedContext: false);
            return await response.Content.ReadAsJsonAsync<PolicyResource>().ConfigureAwait(continueOnCapturedContext: false);
        }
    }
}
