/*
 * Command body that moves one taxonomy entity, given by id_to_move, under a parent through the
 * named hierarchy relation.
 */
using Newtonsoft.Json;

namespace Dortenex.M.Base.Web.Api.Models.Commands
{
    public class MoveTaxonomyCommandResource : Resource
    {
        [JsonProperty(PropertyName = "relation")]
        public string? HierarchyRelationName { get; set; }
        
        [JsonProperty("id_to_move")]
        public long Id { get; set; }
        
        /// <summary>
        /// Null when the JSON gives no parent.
        /// </summary>
        [JsonProperty(PropertyName = "parentId")]
        public long? ParentId { get; set; }
    }
}
