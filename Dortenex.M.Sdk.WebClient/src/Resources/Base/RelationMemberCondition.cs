/*
 * Member condition whose value is a Link, under the JSON key value.
 */
using Newtonsoft.Json;
using Dortenex.M.Base.Web.Api.Models;
using System.Diagnostics.CodeAnalysis;

namespace Dortenex.M.Sdk.Resources.Base
{
    [ExcludeFromCodeCoverage]
    internal class RelationMemberCondition : MemberCondition
    {
        [JsonProperty("value")]
        public Link Value { get; set; }
    }
}
