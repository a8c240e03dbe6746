using Dortenex.M.Sdk.Contracts.Base;
using System.Collections.Generic;

namespace Dortenex.M.Sdk.Contracts.Policies
{
    /// <summary>
    /// Represents a policy.
    /// </summary>
    public interface IPolicy : IResource
    {
        /// <summary>
        /// Represents a policy rule.
        /// </summary>
        IList<IRule> Rules { get; }

        /// <summary>
        /// Gets the collection of metadata security rules.
        /// </summary>
        IList<IMemberPolicy> MemberSecurity { get; }

        /// <summary>
        /// Gets the collection of metadata group security rules.
        /// </summary>
        IList<IMemberPolicy> MemberGroupSecurity { get; }

        /// <summary>
        /// Gets the related id.
        /// </summary>
        long? GetRelatedId();
    }
}
