/*
 * Describes one mass edit operation for JSON. Type names the operation, and the other fields carry
 * its arguments, each left out of the JSON when null. The constants list type-name strings for
 * Type, but the class does not check Type against them or tie any field to a type.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Dortenex.M.Base.Web.Api.Models
{
    public class MassEditOperation
    {
        /// <summary>
        /// Each constant's value is its name without the TypeName suffix. CreatePublicLinks,
        /// ExternalAction, ExternalBulkAction, ApplyRoute, ApplyStateMachines and Unlock have no
        /// suffix.
        /// </summary>
        public const string SetPropertyTypeName = "SetProperty";
        public const string AppendPropertyTypeName = "AppendProperty";
        public const string ClearRelationTypeName = "ClearRelation";
        public const string AddRelationTypeName = "AddRelation";
        public const string RemoveRelationTypeName = "RemoveRelation";
        public const string DeleteEntityTypeName = "DeleteEntity";
        public const string ArchiveEntityTypeName = "ArchiveEntity";
        public const string RestoreEntityTypeName = "RestoreEntity";
        public const string SubmitEntityTypeName = "SubmitEntity";
        public const string DirectPublishEntityTypeName = "DirectPublishEntity";
        public const string ApproveEntityTypeName = "ApproveEntity";
        public const string RejectEntityTypeName = "RejectEntity";
        public const string AddValueToPropertyTypeName = "AddValueToProperty";
        public const string RemoveValueFromPropertyTypeName = "RemoveValueFromProperty";
        public const string CopyEntityTypeName = "CopyEntity";
        public const string CreatePublicLinks = "CreatePublicLinks";
        public const string RefreshRenditionsTypeName = "RefreshRenditions";
        public const string ExternalAction = "ExternalAction";
        public const string ExternalBulkAction = "ExternalBulkAction";
        public const string ApplyRoute = "ApplyRoute";
        public const string ApplyStateMachines = "ApplyStateMachines";
        public const string Unlock = "Unlock";        

        [JsonProperty("type")]
        public string Type { get; set; }

        [JsonProperty("property", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string Property { get; set; }

        [JsonProperty("culture", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string Culture { get; set; }

        /// <summary>
        /// As a JToken, the value can be a string, number, array or object, and it is left out when
        /// the property is null.
        /// </summary>
        [JsonProperty("value", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public JToken Value { get; set; }

        [JsonProperty("reason", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string Reason { get; set; }
        
        [JsonProperty("relation", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public string Relation { get; set; }        

        /// <summary>
        /// Because the property type is nullable, DefaultValueHandling.Ignore skips only null, so
        /// even the enum's zero value is written.
        /// </summary>
        [JsonProperty("role", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public Role? Role { get; set; }        
    }
}
