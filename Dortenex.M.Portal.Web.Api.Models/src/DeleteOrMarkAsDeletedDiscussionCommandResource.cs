/*
 * Command body carrying one discussion id, set only by deserialization.
 */
using Newtonsoft.Json;
using Dortenex.M.Base.Web.Api.Models;

namespace Dortenex.M.Portal.Web.Api.Models
{
	public class DeleteOrMarkAsDeletedDiscussionCommandResource : Resource
	{
		[JsonProperty("id")]
		public long Id { get; private set; }
	}
}
