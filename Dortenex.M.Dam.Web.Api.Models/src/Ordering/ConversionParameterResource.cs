/*
 * Pairs one processing parameter kind with an optional value to form one step of a conversion. A
 * custom converter, not property attributes, decides the JSON shape.
 */
namespace Dortenex.M.Dam.Web.Api.Models.Ordering
{
    using Converters;
    using Newtonsoft.Json;
    using Processing;

    [JsonConverter(typeof(ConversionParameterJsonConverter))]
    public class ConversionParameterResource
    {
        public ConversionParameterResource()
        {
        }

        public ConversionParameterResource(ProcessingParameter type) : this()
        {
            Type = type;
        }

        public ConversionParameterResource(ProcessingParameter type, IProcessingParameterValue value) : this()
        {
            Type = type;
            Value = value;
        }

        public ProcessingParameter Type { get; set; }

        /// <summary>
        /// Only the two-argument constructor can set this, so the other constructors leave it null.
        /// </summary>
        public IProcessingParameterValue Value { get; private set; }
    }
}
