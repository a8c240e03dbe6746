namespace Dortenex.M.Sdk.Contracts.Base
{
    /// <summary>
    /// Represents the available member retrieve options.
    /// </summary>
    public enum MemberLoadOption
    {
        /// <summary>
        /// Retrieves local members only. If a member is not loaded an exception is thrown.
        /// </summary>
        LocalOnly,

        /// <summary>
        /// Loads missing members and their cultures or additional renditions if necessary.
        /// </summary>
        LazyLoading
    }
}
