/*
 * Adds a boolean "value" to a member condition. JSON without that key reads as false.
 */
using Newtonsoft.Json;
using System.Diagnostics.CodeAnalysis;

namespace Dortenex.M.Sdk.Resources.Base
{
    [ExcludeFromCodeCoverage]
    internal class BoolMemberCondition : MemberCondition
    {
        [JsonProperty("value")]
        public bool Value { get; set; }
    }
}
