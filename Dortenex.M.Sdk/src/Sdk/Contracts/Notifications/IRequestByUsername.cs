using System.Collections.Generic;

namespace Dortenex.M.Sdk.Contracts.Notifications
{
    /// <summary>
    /// Represents the request by username.
    /// </summary>
    public interface IRequestByUsername
    {
        /// <summary>
        /// Represents the request Recipients.
        /// </summary>
        IList<string> Recipients { get; set; }

        /// <summary>
        /// Validates ths operation parameters.
        /// </summary>
        void Validate();
    }
}
