using Newtonsoft.Json;

namespace Dortenex.M.Base.Web.Api.Models.Scripting
{
    /// <summary>
    /// Resource to return result of requesting a scripting draft.
    /// </summary>
    public class RequestScriptDraftResultResource : Resource
    {
        /// <summary>
        /// Gets or sets the ID of the draft script content.
        /// </summary>
        [JsonProperty("draft_script_content_id")]
        public long DraftscriptContentId { get; set; }
    }
}
