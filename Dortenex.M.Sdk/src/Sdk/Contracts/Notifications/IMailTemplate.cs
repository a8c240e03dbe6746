using Dortenex.M.Sdk.Contracts.Base;
using System.Collections.Generic;
using System.Globalization;

namespace Dortenex.M.Sdk.Contracts.Notifications
{
    /// <summary>
    /// Represents mail template.
    /// </summary>
    public interface IMailTemplate : ITypedEntity
    {
        /// <summary>
        /// Name of the mail template.
        /// </summary>
        string Name { get; set; }

        /// <summary>
        /// Retrieves the subject based on the specified culture.
        /// </summary>
        string GetSubject(CultureInfo culture);

        /// <summary>
        /// Sets the subject based on the specified culture.
        /// </summary>
        /// <param name="culture">The culture. If no culture or null is specified, the invariant culture will be used.</param>
        void SetSubject(CultureInfo culture, string subject);

        /// <summary>
        /// Retrieves the body based on the specified culture.
        /// </summary>
        string GetBody(CultureInfo culture);

        /// <summary>
        /// Sets the body based on the specified culture.
        /// </summary>
        /// <param name="culture">The culture. If no culture or null is specified, the invariant culture will be used.</param>
        void SetBody(CultureInfo culture, string body);

        /// <summary>
        /// Retrieves the description based on the specified culture.
        /// </summary>
        string GetDescription(CultureInfo culture);

        /// <summary>
        /// Sets the description based on the specified culture.
        /// </summary>
        /// <param name="culture">The culture. If no culture or null is specified, the invariant culture will be used.</param>
        void SetDescription(CultureInfo culture, string description);

        /// <summary>
        /// Gets the collection of template variables.
        /// </summary>
        IList<TemplateVariable> GetTemplateVariables();

        /// <summary>
        ///  Sets the collection of template variables.
        /// </summary>
        void SetTemplateVariables(IEnumerable<TemplateVariable> variables);
    }
}
