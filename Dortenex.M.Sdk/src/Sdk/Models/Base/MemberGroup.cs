/*
 * A named, labelled group of member definitions, optionally tied to a content group and to display
 * conditions. Its collections are created once and cannot be replaced, only changed in place.
 * EntityDefinition reads MemberDefinitions to find its properties and relations.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using Dortenex.M.Sdk.Contracts.Base;

namespace Dortenex.M.Sdk.Models.Base
{
    [DebuggerDisplay("{DebuggerDisplay,nq}")]
    public class MemberGroup : IMemberGroup
    {
        public string Name { get; set; }

        public string ContentGroup { get; set; }

        public IDictionary<CultureInfo, string> Labels { get; } = new Dictionary<CultureInfo, string>();

        public IList<IMemberDefinition> MemberDefinitions { get; } = new List<IMemberDefinition>();

        public bool IsSystemOwned { get; set; }

        /// <summary>
        /// Computed from Conditions each time, so it always reflects the current list.
        /// </summary>
        public bool IsConditional => Conditions.Any();

        public IList<IMemberCondition> Conditions { get; } = new List<IMemberCondition>();

        public bool IsSecured { get; set; }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string DebuggerDisplay => $"{{{Name}}}";
    }
}
