/*
 * Command body describing an export: the entity ids or query, the cultures, the output type and
 * file name, and whether column headers and cell values are made user friendly. All setters are
 * public.
 */
using System.Collections.Generic;
using System.Globalization;
using Newtonsoft.Json;
using Dortenex.M.Base.Web.Api.Models;

namespace Dortenex.M.Portal.Web.Api.Models
{
	public class ExportDataCommandResource : Resource
	{
		[JsonProperty("entityIds")]
		public ICollection<long> EntityIds { get; set; }

		[JsonProperty("cultures")]
		public CultureInfo[] Cultures { get; set; }

		[JsonProperty("query")]
		public string Query { get; set; }

		[JsonProperty("type")]
		public string Type { get; set; }

		[JsonProperty("request_uri")]
		public string RequestUri { get; set; }

		[JsonProperty("userFriendlyColumnHeaders")]
		public bool UserFriendlyColumnHeaders { get; set; }

		[JsonProperty("userFriendlyCellValues")]
		public bool UserFriendlyCellValues { get; set; }

		[JsonProperty("filename")]
		public string Filename { get; set; }

		/// <summary>
		/// A non-nullable long, so a request without this key reads as 0.
		/// </summary>
		[JsonProperty("selectionComponentId")]
		public long SelectionComponentId { get; set; }
	}
}
