/*
 * Sends confirmation emails and email or real-time notifications through the API. Username-based
 * overloads first resolve usernames to user ids with GetUserIdsAsync, then continue as the
 * id-based overloads do. Email and real-time requests, whether by id, by username or broadcast,
 * converge on SendNotification. SendNotification binds the send_notification link for a
 * notification name, turns each recipient id into an entity link, and posts a
 * DistributeNotificationResource with a single channel. Broadcast requests pass no recipients, so
 * the resource's Recipients stays null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using Dortenex.M.Base.Web.Api.Models;
using Dortenex.M.Sdk.Mappers;
using Dortenex.M.Sdk.Models.Clients;
using Dortenex.M.Sdk.Models.Notifications;
using Dortenex.M.Sdk.Resources.Notifications;
using Dortenex.M.Sdk.Utilities;
using Dortenex.M.Sdk.WebClient.Http;

namespace Dortenex.M.Sdk.WebClient.Contracts
{
    internal class NotificationsClient : NotificationClientBase
    {
        private readonly IExtendedMClient _client;

        public NotificationsClient(IExtendedMClient client) : base(client)
        {
            SdkGuard.NotNull(nameof(client), client);

            _client = client;
        }

        public override async Task SendConfirmationEmailAsync(IEnumerable<string> usernames)
        {
            SdkGuard.NotNullOrWhiteSpaceEach(nameof(usernames), usernames);

            var userIds = await GetUserIdsAsync(usernames).ConfigureAwait(false);

            // The resolved ids go through the id overload, which validates them again with
            // SdkGuard.ValidIds.
            await SendConfirmationEmailAsync(userIds).ConfigureAwait(false);
        }

        public override async Task SendConfirmationEmailAsync(IEnumerable<long> userIds)
        {
            SdkGuard.ValidIds(nameof(userIds), userIds);

            // Each user gets its own link and its own POST, with the user id also sent as the JSON
            // body; requests go out one after another in input order.
            foreach (var userId in userIds)
            {
                var sendConfirmationMailLink = await _client.LinkHelper.SendConfirmationMailToLinkAsync(userId).ConfigureAwait(false);

                var response = await _client.Raw.PostAsync(sendConfirmationMailLink.Uri, new JsonContent(userId), null).ConfigureAwait(false);

                await response.HandleErrors().ConfigureAwait(false);
            }
        }

        public override async Task SendEmailNotificationAsync(MailRequestById mailRequest)
        {
            SdkGuard.NotNull(nameof(mailRequest), mailRequest);

            mailRequest.Validate();

            await SendMailNotificationAsync(mailRequest, mailRequest.Recipients).ConfigureAwait(false);
        }

        public override async Task SendEmailNotificationAsync(MailRequestByUsername mailRequest)
        {
            SdkGuard.NotNull(nameof(mailRequest), mailRequest);

            mailRequest.Validate();

            var userIds = await GetUserIdsAsync(mailRequest.Recipients).ConfigureAwait(false);

            await SendMailNotificationAsync(mailRequest, userIds).ConfigureAwait(false);
        }

        public override async Task SendEmailNotificationAsync(MailRequestBroadcast mailRequest)
        {
            SdkGuard.NotNull(nameof(mailRequest), mailRequest);

            mailRequest.Validate();

            await SendMailNotificationAsync(mailRequest).ConfigureAwait(false);
        }

        public override async Task SendRealTimeNotificationAsync(RealtimeRequestById realtimeRequest)
        {
            SdkGuard.NotNull(nameof(realtimeRequest), realtimeRequest);

            realtimeRequest.Validate();

            await SendRealtimeNotificationAsync(realtimeRequest, realtimeRequest.Recipients).ConfigureAwait(false);
        }

        public override async Task SendRealTimeNotificationAsync(RealtimeRequestByUsername realtimeRequest)
        {
            SdkGuard.NotNull(nameof(realtimeRequest), realtimeRequest);

            realtimeRequest.Validate();

            var userIds = await GetUserIdsAsync(realtimeRequest.Recipients).ConfigureAwait(false);

            await SendRealtimeNotificationAsync(realtimeRequest, userIds).ConfigureAwait(false);
        }

        public override async Task SendRealTimeNotificationAsync(RealtimeRequestBroadcast realtimeRequest)
        {
            SdkGuard.NotNull(nameof(realtimeRequest), realtimeRequest);

            realtimeRequest.Validate();

            await SendRealtimeNotificationAsync(realtimeRequest).ConfigureAwait(false);
        }

        private Task SendMailNotificationAsync(MailRequest mailRequest, IEnumerable<long> recipients = null)
        {
            var recipientIds = recipients?.ToList();

            // The mail template name is used as the notification name, the channel is
            // "EmailNotification", and the request's Variables become the parameters.
            return SendNotification(mailRequest.MailTemplateName, recipientIds, "EmailNotification",
                mailRequest.Variables);
        }

        private Task SendRealtimeNotificationAsync(RealtimeRequest realtimeRequest, IEnumerable<long> recipients = null)
        {
            // Real-time requests are mapped to parameters by NotificationMapper and sent under the
            // fixed notification name "Raw".
            var parameters = NotificationMapper.MapParameters(realtimeRequest);

            // ToList materialises the recipients once, and a null recipients argument stays null.
            var recipientIds = recipients?.ToList();
            
            return SendNotification("Raw", recipientIds, "RealTimeNotification", parameters);
        }

        private async Task SendNotification(string notificationName, IList<long> recipients, string channel, JObject parameters)
        {
            var notificationLink = await _client.LinkHelper.SendNotificationToLinkAsync(notificationName).ConfigureAwait(false);

            // Select is lazy; the entity-link tasks start when Task.WhenAll enumerates the
            // sequence, and their results come back in recipient order.
            var recipientLinks = recipients?.Select(id => _client.LinkHelper.EntityToLinkAsync(id));

            // links stays null when recipients is null, which leaves Recipients null in the posted
            // resource for broadcast requests.
            List<Link> links = null;
            if (recipientLinks != null) links = (await Task.WhenAll(recipientLinks).ConfigureAwait(false)).ToList();

            var notification = new DistributeNotificationResource
            {
                Recipients = links,
                Channels = new List<string> { channel },
                Parameters = parameters
            };

            var response = await _client.Raw.PostAsync(notificationLink.Uri, new JsonContent(notification), null).ConfigureAwait(false);

            await response.HandleErrors().ConfigureAwait(false);
        }
    }
}
