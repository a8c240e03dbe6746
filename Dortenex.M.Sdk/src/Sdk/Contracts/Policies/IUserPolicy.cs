namespace Dortenex.M.Sdk.Contracts.Policies
{
    /// <summary>
    /// Represents a user policy.
    /// </summary>
    public interface IUserPolicy : IPolicy
    {
        /// <summary>
        /// Gets the user id.
        /// </summary>
        long? UserId { get; }
    }
}
