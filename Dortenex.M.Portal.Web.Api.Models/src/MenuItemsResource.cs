/*
 * Response resource mapping each menu name to its top-level MenuItem list; deeper levels nest
 * through MenuItem.Items.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Dortenex.M.Base.Web.Api.Models;

namespace Dortenex.M.Portal.Web.Api.Models
{
  public class MenuItemsResource: Resource
  {
		[JsonProperty("menus")]
		public IDictionary<string, List<MenuItem>> Menus { get; set; }
  }
}
