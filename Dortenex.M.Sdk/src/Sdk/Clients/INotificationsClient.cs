using Dortenex.M.Sdk.Models.Notifications;
using System.Collections.Generic;
using System.Threading.Tasks;
using Essentials = Dortenex.M.Framework.Essentials;
using Contracts = Dortenex.M.Sdk.Contracts;

namespace Dortenex.M.Sdk.Clients
{
    /// <summary>
    /// A client for working with notifications.
    /// </summary>
    public interface INotificationsClient
    {
        /// <summary>
        /// Retrieves a mail template by its name.
        /// </summary>
        /// <param name="name">The name of the template to retrieve.</param>
        /// <param name="loadConfiguration">The load configuration to apply when loading the mail template.</param>
        /// <returns>The mail template with the specified name.</returns>
        Task<Contracts.Notifications.IMailTemplate> GetMailTemplateAsync(string name,
            Essentials.LoadConfigurations.IEntityLoadConfiguration loadConfiguration = null);


        /// <summary>
        /// Retrieves multiple mail templates by their names.
        /// </summary>
        /// <param name="names">The names of the templates to retrieve.</param>
        /// <param name="loadConfiguration">The load configuration to apply when loading the mail templates.</param>
        /// <returns>The mail templates with the specified names.</returns>
        Task<IList<Contracts.Notifications.IMailTemplate>> GetMailTemplatesAsync(IEnumerable<string> names,
            Essentials.LoadConfigurations.IEntityLoadConfiguration loadConfiguration = null);

        /// <summary>
        /// Sends an email notification.
        /// </summary>
        /// <param name="mailRequest">The request to get the default mail data from.</param>
        /// <returns>A task than can be awaited.</returns>
        Task SendEmailNotificationAsync(MailRequestById mailRequest);

        /// <summary>
        /// Sends a real time notification.
        /// </summary>
        /// <param name="realtimeRequest">The request to get the default real time data from.</param>
        /// <returns>A task than can be awaited.</returns>
        Task SendRealTimeNotificationAsync(RealtimeRequestById realtimeRequest);

        /// <summary>
        /// Sends an email notification.
        /// </summary>
        /// <param name="mailRequest">The request to get the default mail data from.</param>
        /// <returns>A task than can be awaited.</returns>
        Task SendEmailNotificationAsync(MailRequestByUsername mailRequest);

        /// <summary>
        /// Sends a real time notification.
        /// </summary>
        /// <param name="realtimeRequest">The request to get the default real time data from.</param>
        /// <returns>A task than can be awaited.</returns>
        Task SendRealTimeNotificationAsync(RealtimeRequestByUsername realtimeRequest);

        /// <summary>
        /// Sends an email notification.
        /// </summary>
        /// <param name="mailRequest">The request to get the default mail data from.</param>
        /// <returns>A task than can be awaited.</returns>
        Task SendEmailNotificationAsync(MailRequestBroadcast mailRequest);

        /// <summary>
        /// Sends a real time notification.
        /// </summary>
        /// <param name="realtimeRequest">The request to get the default real time data from.</param>
        /// <returns>A task than can be awaited.</returns>
        Task SendRealTimeNotificationAsync(RealtimeRequestBroadcast realtimeRequest);

        /// <summary>
        /// Sends a confirmation email to the specified user ids.
        /// </summary>
        /// <param name="userIds">The user ids.</param>
        Task SendConfirmationEmailAsync(IEnumerable<long> userIds);

        /// <summary>
        /// Sends a confirmation email to the specified user ids.
        /// </summary>
        /// <param name="userIds">The user ids.</param>
        Task SendConfirmationEmailAsync(params long[] userIds);

        /// <summary>
        /// Sends a confirmation email to the specified user id.
        /// </summary>
        /// <param name="userId">The user id.</param>
        Task SendConfirmationEmailAsync(long userId);

        /// <summary>
        /// Sends a confirmation email to the specified user names.
        /// </summary>
        /// <param name="usernames">The user names.</param>
        Task SendConfirmationEmailAsync(IEnumerable<string> usernames);

        /// <summary>
        /// Sends a confirmation email to the specified user names.
        /// </summary>
        /// <param name="usernames">The user names.</param>
        Task SendConfirmationEmailAsync(params string[] usernames);

        /// <summary>
        /// Sends a confirmation email to the specified user name.
        /// </summary>
        /// <param name="username">The user name.</param>
        Task SendConfirmationEmailAsync(string username);
    }
}
