/*
 * JSON shapes of data sources for the web client: the source itself, its values and a paged list
 * of sources. DataSourceValue nests through its own Values, so the same tree serves flat and
 * hierarchical sources. The creation and modification fields are left out of the output when null.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using Newtonsoft.Json;
using Dortenex.M.Base.Web.Api.Models;

namespace Dortenex.M.Sdk.Resources.Base
{
    /// <summary>
    /// A data source (option list) as the API carries it: flat values, or values holding values.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal class DataSourceResource : Resource
    {
        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("type")]
        public DataSourceType Type { get; set; }

        [JsonProperty("labels")]
        public IDictionary<CultureInfo, string> Labels { get; set; }

        [JsonProperty("values")]
        public IList<DataSourceValue> Values { get; set; }

        [JsonProperty("is_system_owned")]
        public bool IsSystemOwned { get; set; }

        [JsonProperty("created_by", NullValueHandling = NullValueHandling.Ignore)]
        public Link CreatedBy { get; set; }

        [JsonProperty("created_on", NullValueHandling = NullValueHandling.Ignore)]
        public DateTime? CreatedOn { get; set; }

        [JsonProperty("modified_by", NullValueHandling = NullValueHandling.Ignore)]
        public Link ModifiedBy { get; set; }

        [JsonProperty("modified_on", NullValueHandling = NullValueHandling.Ignore)]
        public DateTime? ModifiedOn { get; set; }
    }

    [ExcludeFromCodeCoverage]
    internal class DataSourceValue
    {
        [JsonProperty("identifier")]
        public string Identifier { get; set; }

        [JsonProperty("labels")]
        public IDictionary<CultureInfo, string> Labels { get; set; }

        /// <summary>
        /// Ignored when null, so a flat value is written without a "values" key. A leaf read back
        /// from JSON has Values null, not an empty list.
        /// </summary>
        [JsonProperty("values", NullValueHandling = NullValueHandling.Ignore)]
        public IList<DataSourceValue> Values { get; set; }
    }

    /// <summary>
    /// A page of data sources, whose items and total come from ListResource.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal class DataSourceCollectionResource : ListResource<DataSourceResource>
    {
    }
}
