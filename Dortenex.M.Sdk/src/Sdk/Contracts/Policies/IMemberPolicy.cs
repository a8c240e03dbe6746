namespace Dortenex.M.Sdk.Contracts.Policies
{
    /// <summary>
    /// Represents a member policy.
    /// </summary>
    public interface IMemberPolicy
    {
        /// <summary>
        /// Gets or sets the definition name.
        /// </summary>
        string DefinitionName { get; set; }

        /// <summary>
        ///  Gets or sets the target.
        /// </summary>
        string Target { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to read.
        /// </summary>
        bool CanRead { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to write.
        /// </summary>
        bool CanWrite { get; set; }
    }
}
