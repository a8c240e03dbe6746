/*
 * Adds the settings shared by property-type member definitions: indexing, constraints, search and
 * export flags, a data source link and optional conditional validation.
 */
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using Dortenex.M.Base.Web.Api.Models;
using Dortenex.M.Base.Web.Api.Models.Converters;
using Newtonsoft.Json;

namespace Dortenex.M.Sdk.Resources.Base
{
    [ExcludeFromCodeCoverage]
    internal class PropertyDefinition : MemberDefinition
    {
        /// <summary>
        /// These nullable flags have no ignore setting, so an unset flag is written as JSON null.
        /// </summary>
        [JsonProperty("is_indexed")]
        public bool? Indexed { get; set; }

        [JsonProperty("is_mandatory")]
        public bool? IsMandatory { get; set; }

        [JsonProperty("is_multilanguage")]
        public bool? MultiLanguage { get; set; }

        [JsonProperty("is_multivalue")]
        public bool? MultiValue { get; set; }

        [JsonProperty("is_unique")]
        public bool? IsUnique { get; set; }

        [JsonProperty("boost")]
        public bool? Boost { get; set; }

        [JsonProperty("included_in_content")]
        public bool? IncludedInContent { get; set; }

        [JsonProperty("included_in_completion")]
        public bool? IncludedInCompletion { get; set; }

        [JsonProperty("ignore_on_export")]
        public bool? IgnoreOnExport { get; set; }

        [JsonProperty("stored_in_graph")]
        public bool? StoredInGraph { get; set; }

        [JsonProperty("datasource", NullValueHandling = NullValueHandling.Ignore)]
        public Link DataSource { get; set; }

        /// <summary>
        /// Left out on write when null, as is the validation below.
        /// </summary>
        [JsonProperty("conditional_validation_culture", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public CultureInfo ConditionalValidationCulture { get; set; }

        /// <summary>
        /// Typed as object, so the shape of the validation tree is left to
        /// ConditionalValidationConverter.
        /// </summary>
        [JsonProperty("conditional_validation", DefaultValueHandling = DefaultValueHandling.Ignore)]
        [JsonConverter(typeof(ConditionalValidationConverter))]
        public object ConditionalValidation { get; set; }
    }
}
