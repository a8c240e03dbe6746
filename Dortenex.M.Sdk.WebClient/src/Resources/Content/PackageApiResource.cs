using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Newtonsoft.Json;
using Dortenex.M.Base.Web.Api.Models;

namespace Dortenex.M.Sdk.Resources.Content
{
    /// <summary>
    /// The package route's links: where to post an export and the export options template.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal class PackageApiResource : Resource
    {
        [JsonProperty("export")]
        public Link Export { get; set; }

        [JsonProperty("export_options")]
        public Link ExportOptions { get; set; }
    }

    /// <summary>
    /// Body of an export request.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal class PackageExportResource
    {
        [JsonProperty("to_export")]
        public List<string> ToExport { get; set; }

        [JsonProperty("include_system_owned")]
        public bool IncludeSystemOwned { get; set; }

        [JsonProperty("since", NullValueHandling = NullValueHandling.Ignore)]
        public DateTime? Since { get; set; }
    }

    /// <summary>
    /// Names and labels of the export options.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal class GlossaryItemsResource
    {
        [JsonProperty("items")]
        public Dictionary<string, string> Items { get; set; }
    }
}
