/*
 * Describes one processing option as a parameter kind and a list of values for it. A custom
 * converter on the class handles its JSON.
 */
namespace Dortenex.M.Dam.Web.Api.Models.Processing
{
    using System.Collections.Generic;
    using Converters;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Converters;

    /// <summary>
    /// The processing option resource.
    /// </summary>
    [JsonConverter(typeof(ProcessingOptionJsonConverter))]
    public class ProcessingOptionResource
    {
        public ProcessingOptionResource()
        {
            // The list starts empty so that values can be added directly after construction.
            Values = new List<IProcessingParameterValue>();
        }

        public ProcessingOptionResource(ProcessingParameter type) : this()
        {
            Type = type;
        }

        public ProcessingOptionResource(ProcessingParameter type, IList<IProcessingParameterValue> values) : this()
        {
            Type = type;
            // Stores the given list as is and replaces the empty one from the chained constructor,
            // so passing null leaves Values null.
            Values = values;
        }

        /// <summary>
        /// The attribute asks for the enum name in JSON rather than its number.
        /// </summary>
        [JsonProperty("type")]
        [JsonConverter(typeof(StringEnumConverter))]
        public ProcessingParameter Type { get; set; }

        [JsonProperty("values")]
        public IList<IProcessingParameterValue> Values { get; private set; }
    }
}
