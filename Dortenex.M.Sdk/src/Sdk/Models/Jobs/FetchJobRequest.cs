/*
 * Base for fetch job requests: the constructor runs the description and asset id through SdkGuard
 * before storing them, and each subclass implements Validate for its own source list.
 */
using Dortenex.M.Sdk.Contracts.Jobs;
using Dortenex.M.Sdk.Exceptions;
using Dortenex.M.Sdk.Utilities;

namespace Dortenex.M.Sdk.Models.Jobs
{
    public abstract class FetchJobRequest : IFetchJobRequest
    {
        public string Description { get; private set; }

        public long AssetId { get; private set; }

        protected FetchJobRequest(string description, long assetId)
        {
            SdkGuard.NotNullOrWhiteSpace(nameof(description), description);
            SdkGuard.ValidId(nameof(assetId), assetId);

            Description = description;
            AssetId = assetId;
        }

        public abstract void Validate();
    }
}
