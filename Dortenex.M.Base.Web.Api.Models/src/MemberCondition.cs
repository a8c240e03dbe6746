/*
 * Models member conditions as an abstract base that holds the member name, with subclasses that
 * differ in their value: a string, a bool, a link, or a definition link for the no-ancestor case.
 * The base type's JSON goes through MemberConditionConverter, because an abstract class cannot be
 * created directly when reading.
 */
using Newtonsoft.Json;
using Dortenex.M.Base.Web.Api.Models.Converters;

namespace Dortenex.M.Base.Web.Api.Models
{
    [JsonConverter(typeof(MemberConditionConverter))]
    public abstract class MemberCondition
    {
        [JsonProperty("member")]
        public string Member { get; set; }
    }

    public class StringMemberCondition : MemberCondition
    {
        [JsonProperty("value")]
        public string Value { get; set; }
    }

    public class BoolMemberCondition : MemberCondition
    {
        [JsonProperty("value")]
        public bool Value { get; set; }
    }

    public class RelationMemberCondition : MemberCondition
    {
        [JsonProperty("value")]
        public Link Value { get; set; }
    }

    public class NoAncestorMemberCondition : MemberCondition
    {
        [JsonProperty("definition")]
        public Link Definition { get; set; }
    }
}
