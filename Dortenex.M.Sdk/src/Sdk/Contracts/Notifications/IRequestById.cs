using System.Collections.Generic;

namespace Dortenex.M.Sdk.Contracts.Notifications
{
    /// <summary>
    /// Represents the request by id.
    /// </summary>
    public interface IRequestById
    {
        /// <summary>
        /// Represents the request ids.
        /// </summary>
        IList<long> Recipients { get; set; }

        /// <summary>
        /// Validates ths operation parameters.
        /// </summary>
        void Validate();
    }
}
