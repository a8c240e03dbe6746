using System;
using System.Collections.Generic;
using System.Globalization;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Dortenex.M.Base.Querying.Filters
{
    /// <summary>
    /// Offers query filters that filter on Property values.
    /// </summary>
    [JsonConverter(typeof(PropertyQueryFilterConverter))]
    public class PropertyQueryFilter : QueryFilter
    {
        /// <summary>
        /// Fixed at construction as a get-only auto property. The converter still relies on the
        /// "data_type" Json key, not on this value, to type the values.
        /// </summary>
        public override FilterType Type { get; } = FilterType.Property;

        /// <summary>
        /// Gets or sets the comparison operator to use.
        /// </summary>
        [JsonProperty("operator", Required = Required.Always)]
        public ComparisonOperator Operator { get; set; }

        /// <summary>
        /// Gets or sets the property name.
        /// </summary>
        [JsonProperty("property", Required = Required.Always)]
        public string Property { get; set; }
        
        /// <summary>
        /// Gets or sets the datatype.
        /// </summary>
        [JsonProperty("data_type", Required = Required.Always)]
        public virtual FilterDataType DataType { get; set; }

        /// <summary>
        /// Gets or sets the value to filter on. When using the <see cref="ComparisonOperator.In"/>,
        /// <see cref="ComparisonOperator.NotIn"/>, <see cref="ComparisonOperator.Between"/> or
        /// <see cref="ComparisonOperator.NotBetween"/> operators value must be a collection of values.
        /// </summary>
        [JsonProperty("value")]
        public object Value { get; set; }
        /// <summary>
        /// Gets or sets a collection of values to filter on. Used for
        /// <see cref="ComparisonOperator.In"/>,
        /// <see cref="ComparisonOperator.NotIn"/>,
        /// <see cref="ComparisonOperator.Between"/> and
        /// <see cref="ComparisonOperator.NotBetween"/> operators.
        /// </summary>
        [JsonProperty("values")]
        public IEnumerable<object> Values { get; set; }

        /// <summary>
        /// Gets or sets the culture of which the property value is populated. The default value is
        /// <see cref="CultureInfo.InvariantCulture"/>.
        /// This property is irrelevant for non-string filters.
        /// </summary>
        [JsonProperty("culture", Required = Required.DisallowNull)]
        public CultureInfo Culture { get; set; } = CultureInfo.InvariantCulture;

        /// <summary>
        /// Sends this filter to the visitor's VisitAsync overload, while the other filters call
        /// Visit. Accept itself returns without a result.
        /// </summary>
        public override void Accept(IFilterVisitor visitor)
        {
            visitor.VisitAsync(this).GetAwaiter().GetResult();
        }
    }
}
