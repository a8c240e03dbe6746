/*
 * Lists two data source shapes, Flat and Hierarchical; StringEnumConverter makes Json.NET write
 * them as names rather than integers.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Dortenex.M.Framework.Essentials.LoadOptions;
using Dortenex.M.Sdk.Contracts.Base;
using Dortenex.M.Sdk.Models.Base;

namespace Dortenex.M.Sdk.Resources.Base
{
    [JsonConverter(typeof(StringEnumConverter))]
    public enum DataSourceType
    {
        Flat,
        Hierarchical
    }
}
