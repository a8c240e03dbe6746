using System.Collections.Generic;
using System.Globalization;

namespace Dortenex.M.Sdk.Contracts.Base
{
    /// <summary>
    /// Represents a member definition.
    /// </summary>
    public interface IMemberDefinition
    {
        /// <summary>
        /// Gets the name.
        /// </summary>
        string Name { get; set; }
        
        /// <summary>
        /// Indicates whether the member <see cref="IEntityDefinition"/>, and by copy the <see cref="IMemberDefinition"/>, can be modified based on its current usage.
        /// It returns false if the definition is used by one or more entities in the system.
        /// </summary>
        bool AllowUpdates { get;  set; }

        /// <summary>
        /// Gets the definition type.
        /// </summary>
        MemberDefinitionType DefinitionType { get; }

        /// <summary>
        /// Gets the labels.
        /// </summary>
        IDictionary<CultureInfo, string> Labels { get; }

        /// <summary>
        /// Gets the help texts.
        /// </summary>
        IDictionary<CultureInfo, string> HelpText { get; }

        /// <summary>
        /// Gets a value indicating whether the member is conditional.
        /// </summary>
        bool IsConditional { get; }

        /// <summary>
        /// Gets the conditions.
        /// </summary>
        IList<IMemberCondition> Conditions { get; }

        /// <summary>
        /// Gets a boolean value that indicates whether the member definition belongs to system data.
        /// </summary>
        bool IsSystemOwned { get; set; }

        /// <summary>
        /// Gets a boolean value that indicates whether the member definition is secured.
        /// </summary>
        bool IsSecured { get; set; }
    }
}
