/*
 * Models a hypermedia link for Newtonsoft.Json, which writes only the JsonProperty members: href,
 * title, templated and filename_properties, with the last three omitted when at their default.
 * Constructors that take a Uri store its AbsoluteUri string and leave Uri null when given null.
 * String constructors store the text unchanged. The implicit conversions let a Uri or string be
 * assigned where a Link is expected, and they yield null rather than an empty link.
 */
using System;
using System.Diagnostics;
using Newtonsoft.Json;
using System.ComponentModel;
using Dortenex.M.Base.Web.Api.Models.Resharper;

namespace Dortenex.M.Base.Web.Api.Models
{
    [JsonObject(memberSerialization: MemberSerialization.OptIn)]
    [DebuggerDisplay("{Uri}")]
    public class Link
    {
        public Link()
        {
        }

        public Link([CanBeNull] Uri uri)
        {
            // Uri.AbsoluteUri throws for a relative Uri, so these overloads need an absolute Uri
            // instance.
            if (uri != null) Uri = uri.AbsoluteUri;
        }

        public Link([CanBeNull] string uri)
        {
            Uri = uri;
        }

        public Link([CanBeNull] string uri, 
                    [CanBeNull] string title)
        {
            Uri = uri;
            Title = title;
        }

        public Link([CanBeNull] Uri uri,
                [CanBeNull] string title)
        {
            if (uri != null) Uri = uri.AbsoluteUri;
            Title = title;
        }

        public Link([CanBeNull] string uri, 
                    [CanBeNull] string title, 
                              bool templated)
        {
            Uri = uri;
            Title = title;
            Template = templated;
        }

        public Link([CanBeNull] Uri uri,
                    [CanBeNull] string title,
                              bool templated)
        {
            if (uri != null) Uri = uri.AbsoluteUri;
            Title = title;
            Template = templated;
        }

        public Link([CanBeNull] string uri, 
                    [CanBeNull] string title, 
                    [CanBeNull] string[] filenameProperties)
        {
            Uri = uri;
            Title = title;
            FileNameProperties = filenameProperties;
        }

        [JsonProperty("href")]
        [CanBeNull]
        public string Uri { get; set; }

        [JsonProperty("filename_properties", DefaultValueHandling = DefaultValueHandling.Ignore)]
        [CanBeNull]
        public string[] FileNameProperties { get; set; }

        [JsonProperty("title", DefaultValueHandling = DefaultValueHandling.Ignore)]
        [CanBeNull]
        public string Title { get; set; }

        /// <summary>
        /// With DefaultValue(false) and DefaultValueHandling.Ignore, templated is left out of the
        /// JSON whenever it is false.
        /// </summary>
        [JsonProperty("templated", DefaultValueHandling = DefaultValueHandling.Ignore)]
        [DefaultValue(false)]
        public bool Template { get; set; }

        public static implicit operator Link([CanBeNull] Uri uri)
        {
            if (uri == null)
            {
                return null;
            }

            return new Link(uri);
        }

        public static implicit operator Link([CanBeNull] string uri)
        {
            // An empty string becomes null here, while the string constructor keeps it: Link l =
            // "" gives null, but new Link("") gives an empty href.
            if (String.IsNullOrEmpty(uri))
            {
                return null;
            }

            return new Link(uri);
        }
    }
}
