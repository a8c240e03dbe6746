using System;
using System.Collections.Generic;
using System.Globalization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Dortenex.M.Base.Querying.Filters
{
    /// <summary>
    /// A filter that allows to filter based on a property, the property can either be a builtin system one 
    /// or a field semantic value configured on an entity schema.
    /// </summary>
    [JsonConverter(typeof(PropertyQueryFilterConverter))]
    public class PropertyQueryFilter : QueryFilter
    {
        /// <summary>
        /// Unlike the sibling filters this is an initialized get-only property, so Type is fixed at
        /// construction and never set from JSON.
        /// </summary>
        public override FilterType Type { get; } = FilterType.Property;

        /// <summary>
        /// Gets or sets the comparison operator that should be used to filter on the filter value.
        /// </summary>
        [JsonProperty("operator", Required = Required.Always)]
        public ComparisonOperator Operator { get; set; }

        /// <summary>
        /// Gets or sets the property on which the filter should be applied.
        /// </summary>
        [JsonProperty("property", Required = Required.Always)]
        public string Property { get; set; }

        /// <summary>
        /// Gets or sets the data-type of the filter.
        /// </summary>
        [JsonProperty("data_type", Required = Required.Always)]
        public virtual FilterDataType DataType { get; set; }

        /// <summary>
        /// Gets or sets the value of the filter.
        /// </summary>
        [JsonProperty("value")]
        public object Value { get; set; }

        /// <summary>
        /// Gets or sets an array of values for the filter.
        /// </summary>
        [JsonProperty("values")]
        public IEnumerable<object> Values { get; set; }

        /// <summary>
        /// Gets or sets a the culture in which the filter is specified. 
        /// This should typically only be specified in case of localized properties.
        /// </summary>
        [JsonProperty("culture", Required = Required.DisallowNull)]
        public CultureInfo Culture { get; set; } = CultureInfo.InvariantCulture;

        /// <inheritdoc />
        public override void Accept(IFilterVisitor visitor)
        {
            // The returned Task is waited on, so Accept comes back only after the visitor finishes,
            // and any exception from the task is rethrown here.
            visitor.VisitAsync(this).GetAwaiter().GetResult();
        }
    }
}
