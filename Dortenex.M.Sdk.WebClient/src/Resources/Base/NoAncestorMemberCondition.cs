/*
 * A member condition that names a definition by link.
 */
using System.Diagnostics.CodeAnalysis;
using Dortenex.M.Base.Web.Api.Models;
using Newtonsoft.Json;

namespace Dortenex.M.Sdk.Resources.Base
{
    [ExcludeFromCodeCoverage]
    internal class NoAncestorMemberCondition : MemberCondition
    {
        [JsonProperty("definition")]
        public Link Definition { get; set; }
    }
}
