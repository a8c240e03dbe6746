/*
 * Relation payload for Json.NET: single or plural parent and child links, security inheritance and
 * totals, plus Self and Modified from Resource. Null members are left out of serialized output
 * through the DefaultValueHandling and NullValueHandling settings. Merge combines two instances
 * into a new one.
 */
using Newtonsoft.Json;
using Dortenex.M.Base.Web.Api.Models;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Dortenex.M.Sdk.Resources.Base
{
    internal class RelationResource : Resource
    {
        [ExcludeFromCodeCoverage]
        [JsonProperty("parents", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public IEnumerable<EntityLink> Parents { get; set; }

        [ExcludeFromCodeCoverage]
        [JsonProperty("parent", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public EntityLink Parent { get; set; }

        [ExcludeFromCodeCoverage]
        [JsonProperty("children", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public IEnumerable<EntityLink> Children { get; set; }

        [ExcludeFromCodeCoverage]
        [JsonProperty("child", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public EntityLink Child { get; set; }

        [ExcludeFromCodeCoverage]
        [JsonProperty("inherits_security", NullValueHandling = NullValueHandling.Ignore)]
        public bool? InheritsSecurity { get; set; }

        [ExcludeFromCodeCoverage]
        [JsonProperty("parent_total", NullValueHandling = NullValueHandling.Ignore)]
        public long? ParentTotal { get; set; }

        [ExcludeFromCodeCoverage]
        [JsonProperty("child_total", NullValueHandling = NullValueHandling.Ignore)]
        public long? ChildTotal { get; set; }

        /// <summary>
        /// Builds a new instance. Child, Children, Parent and Parents each come from toMerge when
        /// non-null, else from main. InheritsSecurity, Modified and Self always come from main, and
        /// ParentTotal and ChildTotal stay null. An empty but non-null toMerge.Children still
        /// replaces main.Children. Example: main.Parent = A with toMerge.Parent = null gives A;
        /// with toMerge.Parent = B it gives B.
        /// </summary>
        public static RelationResource Merge(RelationResource main, RelationResource toMerge)
        {
            return new RelationResource
            {
                Child = toMerge.Child != null ? toMerge.Child : main.Child,
                Children = toMerge.Children != null ? toMerge.Children : main.Children,
                InheritsSecurity = main.InheritsSecurity,
                Modified = main.Modified,
                Parent = toMerge.Parent != null ? toMerge.Parent : main.Parent,
                Parents = toMerge.Parents != null ? toMerge.Parents : main.Parents,
                Self = main.Self
            };
        }
    }
}
