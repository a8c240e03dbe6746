namespace Dortenex.M.Sdk.Contracts.Policies
{
    /// <summary>
    /// Represents a user group policy.
    /// </summary>
    public interface IUserGroupPolicy : IPolicy
    {
        /// <summary>
        /// Gets the user group id.
        /// </summary>
        long? UserGroupId { get; }
    }
}
