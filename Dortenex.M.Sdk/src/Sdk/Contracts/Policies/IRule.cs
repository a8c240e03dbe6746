using System;
using System.Collections.Generic;

namespace Dortenex.M.Sdk.Contracts.Policies
{
    /// <summary>
    /// Represents a policy rule.
    /// </summary>
    public interface IRule
    {
        /// <summary>
        /// Gets the defined names.
        /// </summary>
        IList<string> DefinitionNames { get; }

        /// <summary>
        /// Gets the identifier.
        /// </summary>
        Guid? Identifier { get; }

        /// <summary>
        /// Gets the conditions.
        /// </summary>
        IList<ICondition> Conditions { get; }

        /// <summary>
        /// Gets the permissions.
        /// </summary>
        IList<string> Permissions { get; }

        /// <summary>
        /// Gets or sets a value indicating whether the rule is only applicable when <see cref="IResource.CreatedBy"/> is the logged on user.
        /// </summary>
        bool CreatedByLoggedOnUser { get; set; }

        /// <summary>
        /// Gets or sets the type.
        /// </summary>
        RuleType Type { get; set; }

        /// <summary>
        /// Gets a value indicating whether system owns the rule.
        /// </summary>
        bool IsSystemOwned { get; set; }
    }
}
