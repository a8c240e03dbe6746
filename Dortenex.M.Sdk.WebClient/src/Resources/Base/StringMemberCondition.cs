/*
 * Member condition whose value is a plain string, under the JSON key value.
 */
using Newtonsoft.Json;
using System.Diagnostics.CodeAnalysis;

namespace Dortenex.M.Sdk.Resources.Base
{
    [ExcludeFromCodeCoverage]
    internal class StringMemberCondition : MemberCondition
    {
        [JsonProperty("value")]
        public string Value { get; set; }
    }
}
