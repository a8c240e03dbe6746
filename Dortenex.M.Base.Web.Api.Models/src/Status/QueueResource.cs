using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace Dortenex.M.Base.Web.Api.Models.Status
{
    /// <summary>
    /// One page of messages in a queue.
    /// </summary>
    public class QueueDetailResource : Resource
    {
        /// <summary>
        /// Gets or sets the messages.
        /// </summary>
        [JsonProperty("messages")]
        public List<Link> Messages { get; set; }

        /// <summary>
        /// Gets or sets the total number of messages in this queue. This field is not part of a collection of messages.
        /// </summary>
        [JsonProperty("total_messages", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public long? TotalMessages { get; set; }

        /// <summary>
        /// Gets or sets the count number of messages in this collection.
        /// </summary>
        [JsonProperty("returned_messages", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public long? ReturnedMessages { get; set; }

        /// <summary>
        /// Gets or sets the offset in the complete collection of messages.
        /// </summary>
        [JsonProperty("offset", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public int? Offset { get; set; }

        /// <summary>
        /// Gets or sets the next.
        /// </summary>
        [JsonProperty("next", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public Link Next { get; set; }

        /// <summary>
        /// Gets or sets the previous.
        /// </summary>
        [JsonProperty("previous", DefaultValueHandling = DefaultValueHandling.Ignore)]
        public Link Previous { get; set; }

        /// <summary>
        /// Sets the Self, Next and Previous links. A null start means the first page, offset 0. For
        /// example, with start 20, length 10, page size 10 and a total of 45, Next goes to 30 and
        /// Previous to 10.
        /// </summary>
        public void AddPagingLinks(int? start, int length, int pageSize, long totalNumberOfItems, Func<object, string> routeFactory)
        {
            // Self keeps the start as given, including null; s is used only for the arithmetic.
            var s = start ?? 0;

            Self = new Link(routeFactory(start), "This collection");
            // There is a next page only when the items returned so far stop short of the total.
            // With start 40, length 5 and total 45, there is none.
            if (s + length < totalNumberOfItems)
            {
                var next = s + pageSize;
                Next = new Link(routeFactory(next), "The next page in this collection");
            }
            
            // The first page has no Previous.
            if (s > 0)
            {
                int? prev = s - pageSize;
                // A value of 0 or less becomes null, so the link points to the first page. For
                // example, with start 5 and page size 10, the link uses null rather than -5.
                if (prev <= 0) prev = null;

                Previous = new Link(routeFactory(prev), "The previous page in this collection");
            }
        }
    }

    /// <summary>
    /// Message counts and detail links for one queue.
    /// </summary>
    public class QueueResource : Resource
    {
        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("parentqueuename")]
        public string ParentQueueName { get; set; }
       
        /// <summary>
        /// Represents whether it is an IN, SUB, or Dead queue
        /// </summary>
        [JsonProperty("in_queue_type")]
        public string InQueueType { get; set; }

        [JsonProperty("pattern")]
        public string Pattern { get; set; }

        [JsonProperty("location")]
        public string Location { get; set; }
        
        /// <summary>
        /// Gets or sets the number of in queue.
        /// </summary>
        [JsonProperty("in")]
        public long In { get; set; }

        /// <summary>
        /// Gets or sets the number of Work In Progress queue.
        /// </summary>
        [JsonProperty("wip")]
        public long Wip { get; set; }

        /// <summary>
        /// Gets or sets the in link.
        /// </summary>
        [JsonProperty("in_detail")]
        public Link InDetail { get; set; }

        /// <summary>
        /// Gets or sets the wip link.
        /// </summary>
        [JsonProperty("wip_detail")]
        public Link WipDetail { get; set; }

        /// <summary>
        /// Gets or sets the complete link.
        /// </summary>
        [JsonProperty("complete_detail")]
        public Link CompleteDetail { get; set; }

        /// <summary>
        /// Gets or sets the deadletter link.
        /// </summary>
        [JsonProperty("deadletter_detail")]
        public Link DeadLetterDetail { get; set; }

        /// <summary>
        /// Gets or sets the number of complete.
        /// </summary>
        [JsonProperty("complete")]
        public long Complete { get; set; }

        /// <summary>
        /// Gets or sets the number of deadLetter.
        /// </summary>
        [JsonProperty("deadletter")]
        public long Deadletter { get; set; }
    }
}
