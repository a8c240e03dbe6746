using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace Dortenex.M.Base.Web.Api.Models
{
    /// <summary>
    /// The licence status of the current environment.
    /// </summary>
    public class LicenseResource : Resource
    {
        /// <summary>
        /// Gets or sets the details.
        /// </summary>
        [JsonProperty("details")]
        public LicenseDetailsResource Details { get; set; }

        /// <summary>
        /// Gets or sets a flag stating whether the current environment has any valid license.
        /// </summary>
        [JsonProperty("is_valid")]
        public bool IsValid { get; set; }

        /// <summary>
        /// Gets or sets the Active Users breakdown
        /// </summary>
        [JsonProperty("active_users")]
        public Dictionary<string, int> ActiveUsers { get; set; }

        /// <summary>
        /// Gets or sets the Total Amount of Users
        /// </summary>
        [JsonProperty("total_users")]
        public int TotalUsers { get; set; }

        /// <summary>
        /// Gets or sets the Version
        /// </summary>
        [JsonProperty("version")]
        public string Version { get; set; }
    }

    /// <summary>
    /// The details of a licence.
    /// </summary>
    public class LicenseDetailsResource
    {
        /// <summary>
        /// Gets or sets the license identifier.
        /// </summary>
        /// <value>
        /// The license identifier.
        /// </value>
        [JsonProperty("identifier")]
        public string Identifier { get; set; }

        /// <summary>
        /// Gets or sets the tenant.
        /// </summary>
        /// <value>
        /// The tenant.
        /// </value>
        [JsonProperty("tenant")]
        public string Tenant { get; set; }

        /// <summary>
        /// Gets or sets the expiration date.
        /// </summary>
        /// <value>
        /// The expiration date.
        /// </value>
        [JsonProperty("expiration_date")]
        public DateTime ExpirationDate { get; set; }

        /// <summary>
        /// Gets or sets the licensed to.
        /// </summary>
        /// <value>
        /// The licensed to.
        /// </value>
        [JsonProperty("licensed_to")]
        public string LicensedTo { get; set; }

        /// <summary>
        /// Gets or sets the modules.
        /// </summary>
        /// <value>
        /// The modules.
        /// </value>
        [JsonProperty("modules")]
        public Dictionary<string, int> Modules { get; set; }

        /// <summary>
        /// Gets or sets the license edition.
        /// </summary>
        [JsonProperty("edition")]
        public string Edition { get; set; }

        /// <summary>
        /// Gets or sets whether it has a free data modelling module.
        /// </summary>
        [JsonProperty("free_modelling")]
        public bool FreeModelling { get; set; }
    }
}
