namespace Dortenex.M.Sdk.Contracts.Base
{
    /// <summary>
    /// Represents a member condition.
    /// </summary>
    public interface IMemberCondition
    {
        /// <summary>
        /// Gets the member name.
        /// </summary>
        string MemberName { get; }
    }
}
