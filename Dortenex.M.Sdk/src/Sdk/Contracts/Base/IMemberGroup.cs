using System.Collections.Generic;
using System.Globalization;

namespace Dortenex.M.Sdk.Contracts.Base
{
    /// <summary>
    /// Represents a member group.
    /// </summary>
    public interface IMemberGroup
    {
        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        string Name { get; set; }

        /// <summary>
        /// Gets or sets the content group.
        /// </summary>
        string ContentGroup { get; set; }

        /// <summary>
        /// Gets the labels.
        /// </summary>
        IDictionary<CultureInfo, string> Labels { get; }

        /// <summary>
        /// Gets the member definitions.
        /// </summary>
        IList<IMemberDefinition> MemberDefinitions { get; }

        /// <summary>
        /// Gets a boolean value that indicates whether the member group is system data.
        /// </summary>
        bool IsSystemOwned { get; set; }

        /// <summary>
        /// Gets a value indicating whether the member group is conditional.
        /// </summary>
        bool IsConditional { get; }

        /// <summary>
        /// Gets the conditions.
        /// </summary>
        IList<IMemberCondition> Conditions { get; }

        /// <summary>
        /// Gets a boolean value that indicates whether the member group is secured.
        /// </summary>
        bool IsSecured { get; set; }
    }
}
