/*
 * Describes a relation of an entity as single or multiple parent and child links, with a security
 * flag and optional totals. Merge combines two such resources into a new one. From the second it
 * takes each of the four link fields that it sets, and from the first it takes everything else it
 * copies. ParentTotal and ChildTotal are not copied, so they stay null on the result.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Dortenex.M.Base.Web.Api.Models
{
    public class RelationResource : Resource
    {
        [JsonProperty("parents", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public IEnumerable<EntityLink> Parents { get; set; }

        [JsonProperty("parent", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public EntityLink Parent { get; set; }

        [JsonProperty("children", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public IEnumerable<EntityLink> Children { get; set; }

        [JsonProperty("child", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public EntityLink Child { get; set; }

        [JsonProperty("inherits_security", NullValueHandling = NullValueHandling.Ignore)]
        public bool? InheritsSecurity { get; set; }

        [JsonProperty("parent_total", NullValueHandling = NullValueHandling.Ignore)]
        public long? ParentTotal { get; set; }

        [JsonProperty("child_total", NullValueHandling = NullValueHandling.Ignore)]
        public long? ChildTotal { get; set; }

        /// <summary>
        /// Both arguments must be non-null, and neither is changed. The result starts from main's
        /// links, InheritsSecurity, Modified and Self. Then each of Child, Children, Parent and
        /// Parents is replaced by toMerge's value when that value is not null. Example: main has
        /// Parent A and Children [B], and toMerge has only Children [C]; the result has Parent A
        /// and Children [C].
        /// </summary>
        public static RelationResource Merge(RelationResource main, RelationResource toMerge)
        {
            var merged = new RelationResource
            {
                Child = main.Child,
                Children = main.Children,
                InheritsSecurity = main.InheritsSecurity,
                Modified = main.Modified,
                Parent = main.Parent,
                Parents = main.Parents,
                Self = main.Self,
            };

            if (toMerge.Child != null)
            {
                merged.Child = toMerge.Child;
            }

            // A null keeps main's value, but an empty collection is not null and does replace it.
            if (toMerge.Children != null)
            {
                merged.Children = toMerge.Children;
            }

            if (toMerge.Parent != null)
            {
                merged.Parent = toMerge.Parent;
            }

            if (toMerge.Parents != null)
            {
                merged.Parents = toMerge.Parents;
            }

            return merged;
        }
    }
}
