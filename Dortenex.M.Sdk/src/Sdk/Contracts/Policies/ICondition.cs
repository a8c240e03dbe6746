using System.Collections.Generic;

namespace Dortenex.M.Sdk.Contracts.Policies
{
    /// <summary>
    /// Represents a policy condition.
    /// </summary>
    public interface ICondition
    {
        /// <summary>
        /// Gets the directly related entity id's.
        /// </summary>
        IList<long> EntityIds { get; }

        /// <summary>
        /// Gets the directly related entity id's.
        /// </summary>
        IList<long> DirectEntityIds { get; }
    }
}
