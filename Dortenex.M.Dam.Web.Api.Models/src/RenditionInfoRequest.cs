/*
 * Carries a request for rendition information about one entity. It holds the entity id, the
 * rendition link name, an optional download request map and a flag that asks for gateway
 * permission checks.
 */
namespace Dortenex.M.Dam.Web.Api.Models
{
    using System.Collections.Generic;
    using Newtonsoft.Json;
    using Dortenex.M.Base.Web.Api.Models;

    public class RenditionInfoRequest : Resource
    {
        /// <summary>
        /// Leaves every member at its default, so the permission flag is false and the download
        /// request is null.
        /// </summary>
        public RenditionInfoRequest()
        {
        }

        public RenditionInfoRequest(long entityId, string renditionLinkName, bool checkGatewayPermissions = false)
        {
            this.EntityId = entityId;
            this.RenditionLinkName = renditionLinkName;
            this.CheckGatewayPermissions = checkGatewayPermissions;
        }

        /// <summary>
        /// Like the shorter constructor, but it also stores the download request map, which is the
        /// caller's own dictionary instance.
        /// </summary>
        public RenditionInfoRequest(long entityId, string renditionLinkName, Dictionary<string, List<string>> downloadRequest, bool checkGatewayPermissions = false)
        {
            this.EntityId = entityId;
            this.RenditionLinkName = renditionLinkName;
            this.DownloadRequest = downloadRequest;
            this.CheckGatewayPermissions = checkGatewayPermissions;
        }

        [JsonProperty("entity_id")]
        public long EntityId { get; set; }

        [JsonProperty("rendition_link_name")]
        public string RenditionLinkName { get; set; }

        /// <summary>
        /// A public field rather than a property, and it stays null unless the second constructor
        /// or the JSON supplies it.
        /// </summary>
        [JsonProperty("download_request")]
        public Dictionary<string, List<string>> DownloadRequest;

        /// <summary>
        /// Outside code can set this only through a constructor, but the JsonProperty attribute
        /// still lets Json.NET assign it when deserializing.
        /// </summary>
        [JsonProperty("check_gateway_permissions")]
        public bool CheckGatewayPermissions { get; private set; }
    }
}
