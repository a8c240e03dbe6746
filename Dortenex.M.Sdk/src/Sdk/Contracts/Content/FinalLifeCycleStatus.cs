namespace Dortenex.M.Sdk.Contracts.Content
{
    /// <summary>
    /// Represents the available final life cycle statuses.
    /// </summary>
    public enum FinalLifeCycleStatus
    {
        /// <summary>
        /// Specifies that the asset has been created but not yet submitted for review.
        /// </summary>
        Created,

        /// <summary>
        /// Specifies that the asset has been submitted for review.
        /// </summary>
        UnderReview,

        /// <summary>
        /// Specifies that the asset has been approved.
        /// </summary>
        Approved,

        /// <summary>
        /// Specifies that the asset has been rejected.
        /// </summary>
        Rejected,

        /// <summary>
        /// Specifies that the asset has been archived.
        /// </summary>
        Archived
    }
}
