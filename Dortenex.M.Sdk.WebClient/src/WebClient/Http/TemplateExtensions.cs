using System.Collections.Generic;
using System.Reflection;
using Dortenex.M.Base.Web.Api.Models;
using Dortenex.M.Sdk.Utilities;
using Tavis.UriTemplates;

namespace Dortenex.M.Sdk.WebClient.Http
{
    /// <summary>
    /// RFC6570 URI template functionality.
    /// </summary>
    public static class TemplateExtensions
    {
        /// <summary>
        /// Resolve values against link template.
        /// </summary>
        /// <param name="link">Instance of the <see cref="Link"/> class.</param>
        /// <param name="values">Template variables.</param>
        /// <returns>The resolved URI template.</returns>
        public static string Bind(this Link link, object values = null)
        {
            SdkGuard.NotNull(nameof(link), link);

            // link.Uri is taken as an RFC 6570 template. Variables left unset resolve to nothing.
            var template = new UriTemplate(link.Uri);

            if (values != null)
            {
                // Only properties declared on the runtime type are used, so an anonymous object
                // like new { id = 5 } binds "id" to "5". Inherited properties are ignored.
                var properties = values.GetType().GetTypeInfo().DeclaredProperties;
                foreach (var property in properties)
                {
                    var value = property.GetValue(values);
                    // Null properties are skipped, so they stay unbound instead of becoming empty
                    // strings.
                    if (value != null)
                    {
                        template.SetParameter(property.Name, value.ToString());
                    }
                }
            }

            return template.Resolve();
        }

        /// <summary>
        /// Resolve values against link template.
        /// </summary>
        /// <param name="link">Instance of the <see cref="Link"/> class.</param>
        /// <param name="values">Template variables.</param>
        /// <returns>The resolved URI template.</returns>
        public static string Bind(this Link link, IDictionary<string, string> values)
        {
            SdkGuard.NotNull(nameof(link), link);
            // values is required here, so the null check below never skips the loop.
            SdkGuard.NotNull(nameof(values), values);

            var template = new UriTemplate(link.Uri);

            if (values != null)
            {
                foreach (var key in values.Keys)
                {
                    template.SetParameter(key, values[key]);
                }
            }

            return template.Resolve();
        }

        /// <summary>
        /// Resolve template variable by comparing uri against template.
        /// </summary>
        /// <param name="link">Instance of <see cref="Link"/> class.</param>
        /// <param name="template">Template to which link is compared.</param>
        /// <param name="variable">The variable to lookup.</param>
        /// <returns>The variable value if found, otherwise NULL.</returns>
        public static string GetVariableValue(this Link link, Link template, string variable)
        {
            SdkGuard.NotNull(nameof(link), link);
            SdkGuard.NotNull(nameof(template), template);
            SdkGuard.NotNullOrWhiteSpace(nameof(variable), variable);

            // link.Uri has to be an absolute URI, or the System.Uri constructor throws.
            return GetVariableValue(new System.Uri(link.Uri), template, variable);
        }

        /// <summary>
        /// Resolve template variable by comparing uri against template.
        /// </summary>
        /// <param name="uri">Instance of <see cref="System.Uri"/> class.</param>
        /// <param name="template">Template to which link is compared.</param>
        /// <param name="variable">The variable to lookup.</param>
        /// <returns>The variable value if found, otherwise NULL.</returns>
        public static string GetVariableValue(this System.Uri uri, Link template, string variable)
        {
            SdkGuard.NotNull(nameof(uri), uri);
            SdkGuard.NotNull(nameof(template), template);
            SdkGuard.NotNullOrWhiteSpace(nameof(variable), variable);

            // Matches the uri against the template. If the variable is not in the template or does
            // not match, the result is null.
            var client = new UriTemplate(template.Uri);
            var output = client.GetParameters(uri);
            output.TryGetValue(variable, out var variablevalue);

            return variablevalue?.ToString();
        }
    }
}
