/*
 * Exercises the querying library. A LINQ query over entities becomes a tree of filter objects, and
 * that tree survives a Json.NET round trip. Malformed filter JSON and unsupported LINQ are refused
 * with specific exceptions, and an entity load configuration maps to a query load configuration
 * with the same options. CreateSampleQuery is shared by the tree and round-trip tests, which walk
 * into it by fixed First/Last positions, so its shape and those positions must change together.
 */
using System;
using System.Globalization;
using System.Linq;
using Dortenex.M.Base.Querying;
using Dortenex.M.Base.Querying.Filters;
using Dortenex.M.Base.Querying.Linq;
using Dortenex.M.Framework.Essentials.LoadConfigurations;
using Dortenex.M.Framework.Essentials.LoadOptions;
using Dortenex.M.Framework.Essentials.Mappers;
using Newtonsoft.Json;
using Xunit;

namespace Foundation.Tests
{
    public class QueryingTests
    {
        /// <summary>
        /// The &amp;&amp; chain groups to the left, so the expected tree is And(And(And(definition,
        /// property), not), or). The tests below reach each leaf through First and Last on that
        /// nesting.
        /// </summary>
        private static Query CreateSampleQuery() => Query.CreateQuery(entities =>
            from e in entities
            where e.DefinitionName == "M.Asset"
                  && e.Property("Title") == "Red"
                  && !(e.Id == 5)
                  && (e.Parent("AssetToCollection").In(7, 8) || e.Id.In(1, 2))
            select e);

        [Fact]
        public void Linq_query_becomes_the_filter_tree()
        {
            var query = CreateSampleQuery();

            var root = Assert.IsType<CompositeQueryFilter>(query.Filter);
            Assert.Equal(CompositeFilterOperator.And, root.CombineMethod);
            var left = Assert.IsType<CompositeQueryFilter>(root.Children.First());
            var innermost = Assert.IsType<CompositeQueryFilter>(left.Children.First());
            Assert.Equal("M.Asset", Assert.IsType<DefinitionQueryFilter>(innermost.Children.First()).Name);
            var property = Assert.IsType<PropertyQueryFilter>(innermost.Children.Last());
            Assert.Equal(("Title", "Red", ComparisonOperator.Equals), (property.Property, property.Value, property.Operator));
            var not = Assert.IsType<NotQueryFilter>(left.Children.Last());
            Assert.Equal(5, Assert.IsType<IdQueryFilter>(not.Child).Value);
            var or = Assert.IsType<CompositeQueryFilter>(root.Children.Last());
            Assert.Equal(CompositeFilterOperator.Or, or.CombineMethod);
            var relation = Assert.IsType<RelationQueryFilter>(or.Children.First());
            Assert.Equal("AssetToCollection", relation.Relation);
            Assert.Equal(new long[] { 7, 8 }, relation.ParentIds);
            Assert.Equal(new long[] { 1, 2 }, Assert.IsType<IdQueryFilter>(or.Children.Last()).Values);
            // A query built from LINQ alone is expected not to load entities, unlike the mapped
            // configuration in the last test, where LoadEntities is true.
            Assert.False(query.LoadConfiguration.LoadEntities);

            // A culture given to Property inside an orderby is expected to end up, by its name, on
            // the single sort entry.
            var sorted = Query.CreateQuery(entities => from e in entities orderby e.Property("Title", CultureInfo.GetCultureInfo("nl-BE")) select e);
            Assert.Equal("nl-BE", sorted.Sorting.Single().Culture);
        }

        [Fact]
        public void Unsupported_linq_expression_is_refused()
        {
            // ToString().Length on a property is outside what the translator accepts, and the
            // NotSupportedException must come while the query is being built, not later.
            Assert.Throws<NotSupportedException>(() => Query.CreateQuery(entities =>
                from e in entities where e.Property("Title").ToString().Length > 2 select e));
        }

        [Fact]
        public void Filters_round_trip_through_their_json_converters()
        {
            var json = JsonConvert.SerializeObject(CreateSampleQuery());

            var read = JsonConvert.DeserializeObject<Query>(json);

            // Serializing the read-back query again must give the same text, so any member that
            // the filter converters drop or rename shows up as a difference.
            Assert.Equal(json, JsonConvert.SerializeObject(read));
            var root = Assert.IsType<CompositeQueryFilter>(read.Filter);
            // The property filter is the last child of the innermost composite, two levels below
            // the root, as in the first test; its DataType, which that test does not check, must
            // come back as String.
            var property = Assert.IsType<PropertyQueryFilter>(((CompositeQueryFilter)((CompositeQueryFilter)root.Children.First()).Children.First()).Children.Last());
            Assert.Equal(FilterDataType.String, property.DataType);
            Assert.Equal("Red", property.Value);
        }

        [Theory]
        [InlineData("{\"filter\":{\"operator\":0}}", typeof(InvalidOperationException))]
        [InlineData("{\"filter\":{\"type\":\"Nonsense\"}}", typeof(NotSupportedException))]
        public void Filter_json_without_a_known_type_is_refused(string json, Type expected)
        {
            var exception = Record.Exception(() => JsonConvert.DeserializeObject<Query>(json));

            // Json.NET may wrap an exception thrown while reading in a JsonSerializationException,
            // so the inner one is compared when present. A filter with no type gives
            // InvalidOperationException, and an unknown type name gives NotSupportedException.
            Assert.IsType(expected, exception is JsonSerializationException ? exception.InnerException ?? exception : exception);
        }

        [Fact]
        public void Load_configurations_give_the_options_they_are_built_with()
        {
            var entityConfiguration = new EntityLoadConfigurationBuilder()
                .InCultures(LoadOption.All)
                .WithProperties("Title", "FileName")
                .WithRelation("AssetToCollection")
                .Build();

            // The builder's options are mapped into a query load configuration and then read back
            // as name lists through the mapper's own helpers, so each option is checked after
            // passing through the mapping.
            var queryConfiguration = LoadOptionsMapper.ToQueryLoadConfiguration(entityConfiguration);

            Assert.Equal(LoadOption.All, queryConfiguration.CultureLoadOption.LoadOption);
            Assert.Equal(new[] { "Title", "FileName" }, LoadOptionsMapper.MapPropertyLoadOptions(queryConfiguration.PropertyLoadOption));
            Assert.Equal(new[] { "AssetToCollection" }, LoadOptionsMapper.MapRelationLoadOptions(queryConfiguration.RelationLoadOption));
            Assert.True(queryConfiguration.LoadEntities);
            // An empty property name is refused with ArgumentException as soon as it is added,
            // before Build is reached.
            Assert.Throws<ArgumentException>(() => new EntityLoadConfigurationBuilder().WithProperty(""));
        }
    }
}
