using System;

namespace Dortenex.M.Sdk.Contracts.Base
{
    /// <summary>
    /// Represents a resource.
    /// </summary>
    public interface IResource
    {
        /// <summary>
        /// Gets the user id of the user that has created this resource.
        /// </summary>
        long? CreatedBy { get; }

        /// <summary>
        /// Gets the timestamp when the resource has been created.
        /// </summary>
        DateTime? CreatedOn { get; }

        /// <summary>
        /// Gets the user id of the user that has modified this resource.
        /// </summary>
        long? ModifiedBy { get; }

        /// <summary>
        /// Gets the timestamp when the resource has been modified.
        /// </summary>
        DateTime? ModifiedOn { get; }
    }
}
