/*
 * Unit tests for the SDK models and helpers, with no server behind them. A product entity is built
 * by TestEntityFactory from an EntityDefinition held in memory, and Fake<T>.Create supplies the
 * client and culture loader; its lambdas answer each call from the method (m) and argument array
 * (a). The tests cover dirty tracking, culture checks, typed property validation and guard
 * exceptions. One test pages an id iterator over a fake definitions client that records every
 * skip/take pair it receives.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Dortenex.M.Framework.Essentials.LoadOptions;
using Dortenex.M.Sdk;
using Dortenex.M.Sdk.Clients;
using Dortenex.M.Sdk.Contracts.Base;
using Dortenex.M.Sdk.Contracts.Querying;
using Dortenex.M.Sdk.Models.Base;
using Dortenex.M.Sdk.Models.Base.PropertyDefinitions;
using Dortenex.M.Sdk.Models.Factories;
using Dortenex.M.Sdk.Models.Querying;
using Dortenex.M.Sdk.Utilities;
using ICultureLoader = Dortenex.M.Sdk.Utilities.ICultureLoader;
using Xunit;

namespace Sdk.Tests
{
    public class ModelTests
    {
        /// <summary>
        /// En and Fr are the only cultures the fake loader reports, so any other culture, such as
        /// de-DE below, lies outside the entity's culture set.
        /// </summary>
        private static readonly CultureInfo En = new CultureInfo("en-US");
        private static readonly CultureInfo Fr = new CultureInfo("fr-FR");

        /// <summary>
        /// Builds a product whose definition has one group: a multi-language string Title, a
        /// single-culture integer Count and a parent one-to-many relation ProductToAsset. The
        /// client fake throws on every call, so the factory has to finish with only the definition
        /// and the culture loader.
        /// </summary>
        private static Task<IEntity> CreateProductAsync()
        {
            var group = new MemberGroup { Name = "Content" };
            group.MemberDefinitions.Add(new StringPropertyDefinition { Name = "Title", IsMultiLanguage = true });
            group.MemberDefinitions.Add(new IntegerPropertyDefinition { Name = "Count" });
            group.MemberDefinitions.Add(new RelationDefinition { Name = "ProductToAsset", Role = RelationRole.Parent, Cardinality = RelationCardinality.OneToMany });
            var definition = new EntityDefinition { Name = "M.Product" };
            definition.MemberGroups.Add(group);

            var client = Fake<IMClient>.Create((m, a) => throw new NotSupportedException(m.Name));
            // Only GetAllCulturesCachedAsync is answered; with CultureLoadOption.All the entity
            // gets En and Fr, in that order.
            var cultures = Fake<ICultureLoader>.Create((m, a) => m.Name == nameof(ICultureLoader.GetAllCulturesCachedAsync)
                ? Task.FromResult(new[] { En, Fr })
                : throw new NotSupportedException(m.Name));

            return new TestEntityFactory(client, cultures).CreateAsync(definition, CultureLoadOption.All);
        }

        [Fact]
        public async Task Entity_from_the_factories_tracks_dirty_properties_relations_and_cultures()
        {
            var entity = await CreateProductAsync();

            Assert.Equal(new[] { En, Fr }, entity.Cultures);
            Assert.True(entity.IsTracking);
            Assert.False(entity.IsDirty);

            // Setting Title for Fr marks only Fr dirty and leaves En null.
            entity.SetPropertyValue("Title", Fr, "Chaise");
            Assert.True(entity.IsDirty);
            Assert.Equal(new[] { Fr }, entity.GetProperty<ICultureSensitiveProperty>("Title").GetDirtyCultures());
            Assert.Equal("Chaise", entity.GetPropertyValue<string>("Title", Fr));
            Assert.Null(entity.GetPropertyValue("Title", En));
            // de-DE is rejected because the entity was loaded with En and Fr only; reading a
            // multi-language property with no culture is an InvalidOperationException.
            Assert.Throws<ArgumentException>(() => entity.SetPropertyValue("Title", new CultureInfo("de-DE"), "Stuhl"));
            Assert.Throws<InvalidOperationException>(() => entity.GetPropertyValue("Title"));

            // MarkClean resets the flag, so each later IsDirty check isolates one kind of change:
            // a relation child, then a single-culture value.
            entity.MarkClean();
            Assert.False(entity.IsDirty);
            entity.GetRelation<IParentToManyChildrenRelation>("ProductToAsset").Add(7);
            Assert.True(entity.IsDirty);

            entity.MarkClean();
            entity.SetPropertyValue("Count", 3);
            Assert.True(entity.IsDirty);
        }

        [Fact]
        public async Task Property_made_from_a_definition_rejects_a_value_of_another_type()
        {
            var entity = await CreateProductAsync();
            // Count is an integer property, so a string is rejected.
            Assert.Throws<ArgumentException>(() => entity.SetPropertyValue("Count", "three"));

            // Built straight from an IsMultiValue definition, the property refuses a lone int and
            // accepts an int array, which reads back as int[].
            var tags = PropertyFactory.CreateCultureInSensitiveProperty(new IntegerPropertyDefinition { Name = "Sizes", IsMultiValue = true });
            Assert.Throws<ArgumentException>(() => tags.SetValue(5));
            tags.SetValue(new[] { 5, 6 });
            Assert.Equal(new[] { 5, 6 }, tags.GetValue<int[]>());
        }

        [Fact]
        public async Task Iterator_pages_with_skip_and_take_over_a_query_result()
        {
            var ids = new long[] { 11, 12, 13, 14, 15 };
            var requests = new List<(long Skip, long Take)>();
            // Declared null first because the definitions lambda closes over the variable; results
            // it builds later carry the client assigned below.
            IMClient client = null;
            var definitions = Fake<IEntityDefinitionsClient>.Create((m, a) =>
            {
                // a[0] is skip and a[1] is take, and each pair is logged before the matching slice
                // of ids is returned with total 5.
                long skip = (long)a[0], take = (long)a[1];
                requests.Add((skip, take));
                return Task.FromResult<IIdQueryResult>(new EntityDefinitionIdQueryResult(client, ids.Skip((int)skip).Take((int)take), ids.Length, skip));
            });
            client = Fake<IMClient>.Create((m, a) => definitions);

            // The starting page is 11,12 at skip 0, so the page size is 2. Moves then request
            // (2,2) giving 13,14 and (4,2) giving 15, and 4+1 reaches the total of 5.
            var iterator = new EntityDefinitionIdQueryResult(client, ids.Take(2), ids.Length, 0).CreateIterator();
            Assert.False(iterator.CanMovePrevious());

            Assert.True(await iterator.MoveNextAsync());
            Assert.Equal(new long[] { 13, 14 }, iterator.Current.Items);
            Assert.True(await iterator.MoveNextAsync());
            Assert.Equal(new long[] { 15 }, iterator.Current.Items);
            Assert.False(iterator.CanMoveNext());
            // Fails without a request: the log below holds just three pairs.
            Assert.False(await iterator.MoveNextAsync());

            // Going back from skip 4 asks again for skip 2, take 2 instead of reusing the earlier
            // page.
            Assert.True(await iterator.MovePreviousAsync());
            Assert.Equal(new long[] { 13, 14 }, iterator.Current.Items);
            Assert.Equal(new[] { (2L, 2L), (4L, 2L), (2L, 2L) }, requests);
        }

        [Fact]
        public void Guards_throw_the_argument_exceptions_they_name()
        {
            // Null gives ArgumentNullException and whitespace gives ArgumentException. A zero id,
            // more than one id, the invariant culture and a zero TimeSpan are each refused. An
            // empty id array passes NotNullMaxOneId.
            Assert.Throws<ArgumentNullException>(() => SdkGuard.NotNullOrWhiteSpace("name", null));
            Assert.Throws<ArgumentException>(() => SdkGuard.NotNullOrWhiteSpace("name", " "));
            Assert.Throws<ArgumentOutOfRangeException>(() => SdkGuard.ValidIds("ids", new long[] { 1, 0 }));
            Assert.Throws<ArgumentException>(() => SdkGuard.NotNullMaxOneId("ids", new long[] { 1, 2 }));
            SdkGuard.NotNullMaxOneId("ids", new long[0]);
            Assert.Throws<ArgumentException>(() => SdkGuard.NotNullOrInvariantCulture("culture", CultureInfo.InvariantCulture));
            Assert.Throws<ArgumentOutOfRangeException>(() => SdkGuard.StrictlyPositive("scrollTime", TimeSpan.Zero));
            // An iterator whose second argument is 0 is refused with ArgumentOutOfRangeException.
            Assert.Throws<ArgumentOutOfRangeException>(() => new EntityDefinitionIdIterator(Fake<IMClient>.Create((m, a) => null), 0));
        }
    }
}
