/*
 * Gives typed access to the mail template properties of a wrapped entity, reading and writing
 * fixed property names through the entity's get and set calls. Body, description and subject are
 * stored per culture, and the name is not. LoadTypedMembersAsync asks the entity to load the five
 * properties the helper uses. Template variables are kept as a JSON array and converted to and
 * from TemplateVariable objects, with null entries kept in their positions.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using Dortenex.M.Framework.Essentials.LoadOptions;
using Dortenex.M.Sdk.Contracts.Notifications;
using Dortenex.M.Sdk.Models.Base;

namespace Dortenex.M.Sdk.Models.TypedEntities
{
    public class MailTemplateHelper
    {
        private readonly EntityBase _mailTemplate;

        public string Name
        {
            get { return _mailTemplate.GetPropertyValue<string>("M.Mailing.TemplateName"); }
            set { _mailTemplate.SetPropertyValue("M.Mailing.TemplateName", value); }
        }

        /// <summary>
        /// The passed entity is stored as given, with no null check, and every member reads or
        /// writes through it.
        /// </summary>
        public MailTemplateHelper(EntityBase user)
        {
            _mailTemplate = user;
        }

        /// <summary>
        /// Loads the typed (mail template) members from persistence.
        /// </summary>
        /// <returns>Async task. </returns>
        public Task LoadTypedMembersAsync()
        {
            // Lists the same five property names that the members below read and write.
            var propertyOption = new PropertyLoadOption("M.Mailing.Body", "M.Mailing.TemplateDescription", "M.Mailing.TemplateName", "M.Mailing.Subject", "M.Mailing.TemplateVariables");
            return _mailTemplate.LoadPropertiesAsync(propertyOption);
        }

        public string GetBody(System.Globalization.CultureInfo culture)
        {
            return _mailTemplate.GetPropertyValue<string>("M.Mailing.Body", culture);
        }

        public string GetDescription(System.Globalization.CultureInfo culture)
        {
            return _mailTemplate.GetPropertyValue<string>("M.Mailing.TemplateDescription", culture);
        }

        public string GetSubject(System.Globalization.CultureInfo culture)
        {
            return _mailTemplate.GetPropertyValue<string>("M.Mailing.Subject", culture);
        }

        public void SetBody(System.Globalization.CultureInfo culture, string body)
        {
            _mailTemplate.SetPropertyValue("M.Mailing.Body", culture, body);
        }

        public void SetDescription(System.Globalization.CultureInfo culture, string description)
        {
            _mailTemplate.SetPropertyValue("M.Mailing.TemplateDescription", culture, description);
        }

        public void SetSubject(System.Globalization.CultureInfo culture, string subject)
        {
            _mailTemplate.SetPropertyValue("M.Mailing.Subject", culture, subject);
        }

        public IList<TemplateVariable> GetTemplateVariables()
        {
            var token = _mailTemplate.GetPropertyValue<JToken>("M.Mailing.TemplateVariables");
            // A missing value returns null rather than an empty list.
            if (token == null)
                return null;

            var jArray = JArray.FromObject(token);

            var templatesList = new List<TemplateVariable>(jArray.Count);
            foreach (var data in jArray)
            {
                // Null items and JSON null values become null entries, so indexes match the stored
                // array; e.g. [{…}, null] gives [variable, null].
                if (data == null || data.Type == JTokenType.Null)
                    templatesList.Add(null);
                else
                {
                    // Each non-null item is turned into a JObject for the TemplateVariable
                    // constructor.
                    var spec = new TemplateVariable(JObject.FromObject(data));
                    templatesList.Add(spec);
                }
            }
            return templatesList;
        }

        public void SetTemplateVariables(IEnumerable<TemplateVariable> variables)
        {
            // Null clears the property, so GetTemplateVariables then returns null, while an empty
            // sequence stores [] and reads back as an empty list.
            if (variables == null)
            {
                _mailTemplate.SetPropertyValue("M.Mailing.TemplateVariables", null);
                return;
            }

            var jArray = new JArray();
            foreach (var data in variables)
            {
                // Null items are written as JSON nulls, which GetTemplateVariables reads back as
                // null entries.
                if (data == null)
                    jArray.Add(null);
                else
                {
                    var jObject = data.GetJObject();
                    jArray.Add(jObject);
                }
            }
            _mailTemplate.SetPropertyValue("M.Mailing.TemplateVariables", jArray);
        }
    }
}
