/*
 * Command body naming the container and source component ids. Layout is kept as a raw JToken, so
 * any JSON shape passes through unparsed.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Dortenex.M.Base.Web.Api.Models;

namespace Dortenex.M.Portal.Web.Api.Models
{
	public class DuplicatePageComponentCommandResource : Resource
	{
		[JsonProperty("componentContainerId")]
		public long ComponentContainerId { get; private set; }
		[JsonProperty("originalPageComponentId")]
		public long OriginalPageComponentId { get; private set; }
		[JsonProperty("layout")]
		public JToken Layout { get; private set; }
	}
}
