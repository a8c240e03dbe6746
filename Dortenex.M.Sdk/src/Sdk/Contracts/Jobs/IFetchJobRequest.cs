namespace Dortenex.M.Sdk.Contracts.Jobs
{
    /// <summary>
    /// Represents the fetch job request
    /// </summary>
    public interface IFetchJobRequest
    {
        /// <summary>
        /// Description of a fetch job that will be displayed on fetch job entity
        /// </summary>
        string Description { get; }

        /// <summary>
        /// Id of the asset on whose behalf we are launching this job
        /// </summary>
        long AssetId { get; }

        /// <summary>
        /// Validates the fetch job request
        /// </summary>
        void Validate();
    }
}
