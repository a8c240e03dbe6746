/*
 * One sort key. field and order are Required.Always, so deserializing JSON that lacks either, or
 * gives field as null, throws; field_type and culture may be omitted.
 */
namespace Dortenex.M.Base.Querying
{
    using Newtonsoft.Json;

    public class Sorting
    {
        [JsonProperty("field_type")]
        public SortFieldType? FieldType { get; set; }

        [JsonProperty("field", Required = Required.Always)]
        public string Field { get; set; }

        [JsonProperty("culture")]
        public string Culture { get; set; }

        [JsonProperty("order", Required = Required.Always)]
        public QuerySortOrder Order { get; set; }
    }
}
