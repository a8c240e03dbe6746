/*
 * Shared metadata for property and relation definitions: name, labels and help text per culture,
 * display conditions, and update, ownership and security flags. Every collection starts empty
 * rather than null, and updates are allowed unless turned off.
 */
using System.Collections.Generic;
using System.Globalization;
using Dortenex.M.Sdk.Contracts.Base;

namespace Dortenex.M.Sdk.Models.Base
{
    public abstract class MemberDefinitionBase : IMemberDefinition
    {
        public abstract MemberDefinitionType DefinitionType { get; }

        public string Name { get; set; }

        public IDictionary<CultureInfo, string> Labels { get; set; } = new Dictionary<CultureInfo, string>();

        public IDictionary<CultureInfo, string> HelpText { get; set; } = new Dictionary<CultureInfo, string>();

        public IList<IMemberCondition> Conditions { get; set; } = new List<IMemberCondition>();

        /// <summary>
        /// Because this is computed from Conditions, adding a condition makes the member
        /// conditional with no separate flag to keep in sync.
        /// </summary>
        public bool IsConditional => Conditions.Count > 0;

        public bool AllowUpdates { get; set; } = true;

        public bool IsSystemOwned { get; set; }

        public bool IsSecured { get; set; }
    }
}
