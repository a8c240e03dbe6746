using Newtonsoft.Json.Linq;
using Dortenex.M.Sdk.Models.Notifications;
using System;

namespace Dortenex.M.Sdk.Contracts.Notifications
{
    /// <summary>
    /// Represents the realtime request.
    /// </summary>
    public interface IRealtimeRequest
    {
        /// <summary>
        /// Gets or sets the Title.
        /// </summary>
        string Title { get; set; }

        /// <summary>
        /// Gets or sets the Link.
        /// </summary>
        Uri Link { get; set; }

        /// <summary>
        /// Gets or sets the NotificationLevel.
        /// </summary>
        NotificationLevel NotificationLevel { get; set; }

        /// <summary>
        /// Gets or sets json options object with the propertyName as key.
        /// </summary>
        JObject Options { get; set; }

        /// <summary>
        /// Gets the body.
        /// </summary>
        string GetBody();

        /// <summary>
        /// Sets the body.
        /// </summary>
        /// <param name="body">The body.</param>
        void SetBody(string body);

        /// <summary>
        /// Gets the icon.
        /// </summary>
        string GetIcon();

        /// <summary>
        /// Sets the icon.
        /// </summary>
        /// <param name="icon">The icon.</param>
        void SetIcon(string icon);

        /// <summary>
        /// Validates the realtime request's parameters.
        /// </summary>
        void Validate();
    }
}
