/*
 * Base for mail requests: a template name and initially empty JSON variables; subclasses add
 * recipients and implement Validate.
 */
using Newtonsoft.Json.Linq;
using Dortenex.M.Sdk.Contracts.Notifications;

namespace Dortenex.M.Sdk.Models.Notifications
{
    public abstract class MailRequest : IMailRequest
    {
        public string MailTemplateName { get; set; }
        
        public JObject Variables { get; set; } = new JObject();

        public abstract void Validate();
    }
}
