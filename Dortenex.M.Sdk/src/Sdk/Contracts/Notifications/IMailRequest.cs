using Newtonsoft.Json.Linq;

namespace Dortenex.M.Sdk.Contracts.Notifications
{
    /// <summary>
    /// Represents the mail request.
    /// </summary>
    public interface IMailRequest
    {
        /// <summary>
        /// Represents the Mail template name.
        /// </summary>
        string MailTemplateName { get; set; }

        /// <summary>
        /// Represents the variables to be used in the mail.
        /// </summary>
        JObject Variables { get; set; }

        /// <summary>
        /// Validates the mail request's parameters.
        /// </summary>
        void Validate();
    }
}
