using Newtonsoft.Json;
using Dortenex.M.Base.Web.Api.Models.Converters;
using System.Globalization;

namespace Dortenex.M.Base.Web.Api.Models
{
    /// <summary>
    /// Represents a property defined on a <see cref="T:EntityDefinitionResource" />.
    /// </summary>
    public class PropertyDefinition : MemberDefinition
    {
        /// <summary>
        /// Gets or sets a flag that indicates whether the property is indexed (which allows it to participate in regular search).
        /// </summary>
        [JsonProperty("is_indexed")]
        public bool? Indexed { get; set; }

        /// <summary>
        /// Gets or sets a flag that indicates whether the property is mandatory (a mandatory property needs to have a value for all entities of the declaring definition).
        /// </summary>
        [JsonProperty("is_mandatory")]
        public bool? IsMandatory { get; set; }

        /// <summary>
        /// Gets or sets a flag that indicates whether the property is multilanguage.
        /// A multilanguage property requires a separate value for each culture.
        /// </summary>
        [JsonProperty("is_multilanguage")]
        public bool? MultiLanguage { get; set; }

        /// <summary>
        /// Gets or sets a flag that indicates whether the property is multivalue (a multivalue property has multiple values, wich takes precedence over single values).
        /// </summary>
        [JsonProperty("is_multivalue")]
        public bool? MultiValue { get; set; }

        /// <summary>
        /// Gets or sets a flag that indicates whether the property value of different entities can be repeated; i.e. whether entities need to have unique values for the property.
        /// </summary>
        [JsonProperty("is_unique")]
        public bool? IsUnique { get; set; }

        /// <summary>
        /// Specifies whether the value of this property counts for results scores when the value matches the search query.
        /// </summary>
        [JsonProperty("boost")]
        public bool? Boost { get; set; }

        /// <summary>
        /// Specifies whether the value of this property counts for results scores when the value matches the search query
        /// in the Content pane.
        /// </summary>
        [JsonProperty("included_in_content")]
        public bool? IncludedInContent { get; set; }

        /// <summary>
        /// Specifies whether the value of this property counts for results scores when the value matches the search query.
        /// in the Completion pane.
        /// As a result, results appear higher in the list when they match search terms in properties with higher weighting. 
        /// </summary>
        [JsonProperty("included_in_completion")]
        public bool? IncludedInCompletion { get; set; }
        
        /// <summary>
        /// Gets or sets a flag that indicates whether the property should be ignored on export.
        /// </summary>
        [JsonProperty("ignore_on_export")]
        public bool? IgnoreOnExport { get; set; }
        
        /// <summary>
        /// Gets or sets a flag that indicates whether the property is stored in the graph database.
        /// </summary>
        [JsonProperty("stored_in_graph")]
        public bool? StoredInGraph { get; set; }

        /// <summary>
        /// Gets or sets the definition of the datasource, if this property represents a pair of key and display value on a linked entity.
        /// A link to another entity will then be stored in the background.
        /// </summary>
        [JsonProperty("datasource", NullValueHandling = NullValueHandling.Ignore)]
        public Link DataSource { get; set; }

        /// <summary>
        /// Gets or sets the culture to use for the conditional validation (if any).
        /// </summary>
        [JsonProperty("conditional_validation_culture", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public CultureInfo ConditionalValidationCulture { get; set; }

        /// <summary>
        /// Gets or sets the conditional validation. Depending on the predicated validation rules are applied.
        ///  Could be of type <see cref="NotConditionModel" /> or <see cref="EqualToConditionModel" />
        /// </summary>
        [JsonConverter(typeof(ConditionalValidationConverter))]
        [JsonProperty("conditional_validation", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public object ConditionalValidation { get; set; }      
    }
}
