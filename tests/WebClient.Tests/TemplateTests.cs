/*
 * Checks Link template expansion and the reverse lookup of variable values from a concrete URI. It
 * uses one template with path variable id and query variables culture and take.
 */
using System;
using System.Collections.Generic;
using Dortenex.M.Base.Web.Api.Models;
using Dortenex.M.Sdk.WebClient.Http;
using Xunit;

namespace WebClient.Tests
{
    public class TemplateTests
    {
        private static readonly Link Template = new Link("http://hub.test/api/entities/{id}{?culture,take}");

        [Fact]
        public void Bind_ExpandsGivenValues_AndLeavesNullOnesOut()
        {
            // Anonymous-object properties bind by name. The null culture drops its query pair,
            // leaving only take=2.
            Assert.Equal("http://hub.test/api/entities/5?take=2", Template.Bind(new { id = 5, culture = (string)null, take = 2 }));
            // Dictionary input binds the same way; "a b" in the path is percent-encoded to a%20b.
            Assert.Equal("http://hub.test/api/entities/a%20b?culture=nl-BE", Template.Bind(new Dictionary<string, string> { { "id", "a b" }, { "culture", "nl-BE" } }));
            // With no values at all, every variable is dropped and the path ends at entities/.
            Assert.Equal("http://hub.test/api/entities/", Template.Bind((object)null));
        }

        [Fact]
        public void GetVariableValue_ReadsPathAndQueryVariables_NullWhenTheLinkDoesNotMatch()
        {
            var link = new Link("http://hub.test/api/entities/42?take=3&culture=en-US");

            // The link is matched against the template. Its query order (take before culture)
            // differs from the template's and still matches.
            Assert.Equal("42", link.GetVariableValue(Template, "id"));
            Assert.Equal("en-US", link.GetVariableValue(Template, "culture"));
            // The extension also works on Uri. A datasources path does not fit the entities
            // template, so null is expected.
            Assert.Null(new Uri("http://hub.test/api/datasources/7").GetVariableValue(Template, "id"));
        }
    }
}
