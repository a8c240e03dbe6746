/*
 * Response resource holding breadcrumb trails, each a list of BreadcrumbsItem, grouped by a string
 * key under the JSON name breadcrumbs.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Dortenex.M.Base.Web.Api.Models;

namespace Dortenex.M.Portal.Web.Api.Models
{
  public class BreadcrumbsItemsResource: Resource
  {
		[JsonProperty("breadcrumbs")]
		public IDictionary<string, List<BreadcrumbsItem>> BreadCrumbs { get; set; }
	}
}
