/*
 * An entity for mail templates that implements IMailTemplate by forwarding each of its members to
 * a MailTemplateHelper bound to this entity. The name, the per-culture body, subject and
 * description, typed-member loading and template variables all pass straight through. Beyond the
 * helper, the class holds no state of its own.
 */
using Dortenex.M.Sdk.Contracts.Base;
using Dortenex.M.Sdk.Contracts.Notifications;
using Dortenex.M.Sdk.Models.TypedEntities;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Threading.Tasks;

namespace Dortenex.M.Sdk.WebClient.Models.TypedEntities
{
    [Obsolete]
    internal class MailTemplate : Entity, IMailTemplate
    {
        #region Fields

        /// <summary>
        /// Assigned only after the base constructor finishes, so it is still null while the Entity
        /// construction is running.
        /// </summary>
        private readonly MailTemplateHelper _helper;

        #endregion

        #region IMailTemplate implementation

        public string Name
        {
            get { return _helper.Name; }
            set { _helper.Name = value; }
        }

        #endregion

        #region Constructors

        public MailTemplate(IExtendedMClient client, Sdk.Models.Base.EntityConstructionArgs args)
            : base(client, args)
        {
            // Passing this binds the helper to this particular entity instance.
            _helper = new MailTemplateHelper(this);
        }

        #endregion

        [ExcludeFromCodeCoverage]
        public Task LoadTypedMembersAsync()
        {
            return _helper.LoadTypedMembersAsync();
        }

        /// <summary>
        /// The culture-specific getters and setters pass the culture to the helper unchanged.
        /// </summary>
        public string GetBody(CultureInfo culture)
        {
            return _helper.GetBody(culture);
        }

        public string GetDescription(CultureInfo culture)
        {
            return _helper.GetDescription(culture);
        }

        public string GetSubject(CultureInfo culture)
        {
            return _helper.GetSubject(culture);
        }

        public void SetBody(CultureInfo culture, string body)
        {
            _helper.SetBody(culture, body);
        }

        public void SetDescription(CultureInfo culture, string description)
        {
            _helper.SetDescription(culture, description);
        }

        public void SetSubject(CultureInfo culture, string subject)
        {
            _helper.SetSubject(culture, subject);
        }

        /// <summary>
        /// Template variables are read and written as whole collections through the helper.
        /// </summary>
        public IList<TemplateVariable> GetTemplateVariables()
        {
            return _helper.GetTemplateVariables();
        }

        public void SetTemplateVariables(IEnumerable<TemplateVariable> variables)
        {
            _helper.SetTemplateVariables(variables);
        }
    }
}
