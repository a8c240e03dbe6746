/*
 * Base for realtime notifications: title, link, level and a JSON Options object. The body and icon
 * live under the "body" and "icon" keys and are read and written through the accessor pairs.
 */
using System;
using Newtonsoft.Json.Linq;
using Dortenex.M.Sdk.Contracts.Notifications;

namespace Dortenex.M.Sdk.Models.Notifications
{
    public abstract class RealtimeRequest: IRealtimeRequest
    {
        public string Title { get; set; }
        
        public Uri Link { get; set; }
        
        public NotificationLevel NotificationLevel { get; set; }
        
        public JObject Options { get; set; } = new JObject();
        
        /// <summary>
        /// Returns null when Options is null or has no "body" key; otherwise it returns the stored
        /// token's text.
        /// </summary>
        public string GetBody()
        {
            if (Options == null || !Options.ContainsKey("body"))
            {
                return null;
            }

            return Options["body"]?.ToString();
        }

        /// <summary>
        /// Recreates Options if it was set to null, so the body has somewhere to be stored.
        /// </summary>
        public void SetBody(string body)
        {
            if (Options == null)
            {
                Options = new JObject();
            }

            Options["body"] = body;
        }

        public string GetIcon()
        {
            if (Options == null || !Options.ContainsKey("icon"))
            {
                return null;
            }

            return Options["icon"]?.ToString();
        }

        public void SetIcon(string icon)
        {
            if (Options == null)
            {
                Options = new JObject();
            }

            Options["icon"] = icon;
        }

        public abstract void Validate();
    }
}
