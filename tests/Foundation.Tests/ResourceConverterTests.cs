/*
 * Checks that each member of a member group is deserialized into a concrete definition class
 * picked by its "type" field, and is serialized back with that type name as its first property. A
 * member whose type is unknown, or which has no type at all, must make deserialization throw
 * InvalidOperationException.
 */
using System;
using System.Linq;
using Dortenex.M.Base.Web.Api.Models;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Foundation.Tests
{
    public class ResourceConverterTests
    {
        [Fact]
        public void Member_definitions_are_read_and_written_by_their_type_name()
        {
            const string json = "{\"name\":\"Content\",\"members\":[{\"type\":\"String\",\"name\":\"Title\",\"is_multilanguage\":true},{\"type\":\"Integer\",\"name\":\"Rank\"},{\"type\":\"Relation\",\"name\":\"AssetToCollection\"}]}";

            var group = JsonConvert.DeserializeObject<MemberGroup>(json);

            // The classes must come back in the same order as the members in the JSON: String,
            // Integer, Relation.
            Assert.Equal(new[] { typeof(StringPropertyDefinition), typeof(IntegerPropertyDefinition), typeof(RelationDefinition) }, group.MemberDefinitions.Select(m => m.GetType()));
            // The is_multilanguage flag on the first member must reach the MultiLanguage property.
            Assert.True(((PropertyDefinition)group.MemberDefinitions[0]).MultiLanguage);
            var written = JObject.Parse(JsonConvert.SerializeObject(group))["members"];
            // Reads only the first property of each written member, so the type name has to be
            // written before any other field.
            Assert.Equal(new[] { "String", "Integer", "Relation" }, written.Select(m => ((JObject)m).Properties().First().Value.ToString()));
        }

        [Theory]
        [InlineData("{\"members\":[{\"type\":\"Geo\",\"name\":\"X\"}]}")]
        [InlineData("{\"members\":[{\"name\":\"X\"}]}")]
        public void Member_definition_without_a_known_type_is_refused(string json)
        {
            // The first case names a type with no definition class, and the second has no type
            // field.
            Assert.Throws<InvalidOperationException>(() => JsonConvert.DeserializeObject<MemberGroup>(json));
        }
    }
}
