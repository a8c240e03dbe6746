using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Dortenex.M.Base.Web.Api.Models
{
    /// <summary>
    /// Shared serializer settings for REST resources.
    /// </summary>
    public static class RestJsonSerializerSettings
    {
        /// <summary>
        /// Enums are written as names, and output is compact.
        /// </summary>
        private static JsonSerializerSettings CreateSerializerSettings()
        {
            // With DateParseHandling.None, date-like strings stay strings in JToken values.
            // DateTimeZoneHandling.Utc converts DateTime values to UTC.
            var settings = new JsonSerializerSettings
            {
                Converters = new List<JsonConverter>
                {
                    new StringEnumConverter
                    {
                        
                    }
                },
                Formatting = Formatting.None,
                DateParseHandling = DateParseHandling.None,  // important, as else the offset gets messed up when parsing times with offsets in multiple timezones
                DateTimeZoneHandling = DateTimeZoneHandling.Utc
            };

            return settings;
        }

        /// <summary>
        /// The default json serializer settings used for the REST resources.
        /// </summary>
        public static readonly JsonSerializerSettings Default = CreateSerializerSettings();
    }
}
