using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace Dortenex.M.Base.Web.Api.Models.Status
{
    /// <summary>
    /// One queued message with its payload and statuses.
    /// </summary>
    public class MessageDetailResource : Resource
    {
        /// <summary>
        /// Gets or sets the id.
        /// </summary>
        [JsonProperty("id")]
        public long Id { get; set; }

        /// <summary>
        /// Gets or sets the locations.
        /// </summary>
        [JsonProperty("locations")]
        public List<string> Locations { get; set; }

        /// <summary>
        /// Gets or sets the channel.
        /// </summary>
        [JsonProperty("channel")]
        public string Channel { get; set; }

        /// <summary>
        /// Gets or sets the created on.
        /// </summary>
        [JsonProperty("created_on")]
        public DateTimeOffset CreatedOn { get; set; }

        /// <summary>
        /// Gets or sets the priority.
        /// </summary>
        [JsonProperty("priority")]
        public long Priority { get; set; }

        /// <summary>
        /// Gets or sets the reference count.
        /// </summary>
        [JsonProperty("reference_count")]
        public long ReferenceCount { get; set; }

        /// <summary>
        /// Gets or sets the type.
        /// </summary>
        [JsonProperty("type")]
        public string Type { get; set; }

        /// <summary>
        /// Gets or sets the payload.
        /// </summary>
        [JsonProperty("payload")]
        public Newtonsoft.Json.Linq.JToken Payload { get; set; }

        /// <summary>
        /// Gets or sets the statuses.
        /// </summary>
        [JsonProperty("statuses")]
        public List<MessageStatus> Statuses { get; set; }
    }
}
