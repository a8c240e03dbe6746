/*
 * Wraps a JSON object as a notification template variable. Each property reads and writes its key
 * directly in that object, so the wrapper and the object never drift apart. VariableType converts
 * between the enum and a stored string through TemplateVariableTypeMapper.
 */
using Newtonsoft.Json.Linq;
using Dortenex.M.Sdk.Mappers;
using Dortenex.M.Sdk.Utilities;

namespace Dortenex.M.Sdk.Contracts.Notifications
{
    public class TemplateVariable
    {
        private readonly JObject _jObject;

        public string Name { get => (string)_jObject[nameof(Name)]; set => _jObject[nameof(Name)] = value; }

        public TemplateVariableType? VariableType
        {
            // The JSON key here is "Type", not the property name; an unrecognised non-blank string
            // makes the mapper throw InternalException on read.
            get => TemplateVariableTypeMapper.Map((string)_jObject["Type"]);
            set => _jObject["Type"] = TemplateVariableTypeMapper.Map(value);
        }

        public bool? Templated { get => (bool?)_jObject[nameof(Templated)]; set => _jObject[nameof(Templated)] = value; }
        public string Template { get => (string)_jObject[nameof(Template)]; set => _jObject[nameof(Template)] = value; }

        public TemplateVariable(JObject jObject)
        {
            SdkGuard.NotNull(nameof(jObject), jObject);

            _jObject = jObject;
        }

        public TemplateVariable() => _jObject = new JObject();
        /// <summary>
        /// Returns the backing object itself, not a copy, so edits to it show up in this wrapper's
        /// properties.
        /// </summary>
        public JObject GetJObject() => _jObject;
    }
}
