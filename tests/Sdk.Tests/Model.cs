// The SDK's abstract model bases filled in for the tests (the web client, Dortenex.M.Sdk.WebClient, has its own):
// an entity, its creator and factory, a parent-to-many-children relation, and fakes of the
// client interfaces that answer through a handler.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading.Tasks;
using Dortenex.M.Framework.Essentials.LoadOptions;
using Dortenex.M.Sdk;
using Dortenex.M.Sdk.Contracts.Base;
using Dortenex.M.Sdk.Factories;
using Dortenex.M.Sdk.Models.Base;
using Dortenex.M.Sdk.Models.Factories;
using Dortenex.M.Sdk.Models.Tracking;
using Dortenex.M.Sdk.Utilities;
using ICultureLoader = Dortenex.M.Sdk.Utilities.ICultureLoader;

namespace Sdk.Tests
{
    /// <summary>
    /// Fakes an interface T with DispatchProxy. Every call on any member of T goes to the handler
    /// with its MethodInfo and arguments, and whatever the handler returns becomes the call's
    /// result. DispatchProxy requires T to be an interface.
    /// </summary>
    public class Fake<T> : DispatchProxy
    {
        private Func<MethodInfo, object[], object> _handler;

        public static T Create(Func<MethodInfo, object[], object> handler)
        {
            // Create hands back the proxy typed as T. The cast through object reaches the Fake<T>
            // behind it so the handler can be set before any call is made.
            var fake = DispatchProxy.Create<T, Fake<T>>();
            ((Fake<T>)(object)fake)._handler = handler;
            return fake;
        }

        protected override object Invoke(MethodInfo method, object[] args) => _handler(method, args);
    }

    /// <summary>
    /// An entity with no renditions. Any permission lookup throws NotSupportedException.
    /// </summary>
    public class TestEntity : EntityBase
    {
        public TestEntity(IMClient client, EntityConstructionArgs args) : base(client, args) { }
        public override IReadOnlyList<IRendition> Renditions => Array.Empty<IRendition>();
        public override IRendition GetRendition(string name) => null;
        public override Task<ISet<string>> GetPermissionsAsync() => throw new NotSupportedException();
    }

    /// <summary>
    /// Only plain entities can be built. Asking for an asset or a mail template throws
    /// NotSupportedException.
    /// </summary>
    public class TestEntityCreator : TypedEntityCreatorBase<TestEntity>
    {
        private readonly IMClient _client;
        public TestEntityCreator(IMClient client) { _client = client; }
        protected override TestEntity CreateEntity(EntityConstructionArgs args) => new TestEntity(_client, args);
        protected override TestEntity CreateAsset(EntityConstructionArgs args) => throw new NotSupportedException();
        protected override TestEntity CreateMailTemplate(EntityConstructionArgs args) => throw new NotSupportedException();
    }

    public class TestEntityFactory : EntityFactoryBase<TestEntity>
    {
        /// <summary>
        /// Wires the factory to a relation factory that can only build parent-to-many-children
        /// relations.
        /// </summary>
        public TestEntityFactory(IMClient client, ICultureLoader cultureLoader)
            : base(client, new TestRelationFactory(), cultureLoader, new TestEntityCreator(client)) { }
    }

    public class TestRelationFactory : RelationFactoryBase
    {
        public override IParentToManyChildrenRelation CreateParentToManyChildrenRelation(IRelationDefinition definition) => new ParentToManyChildren(definition.Name);
        public override IChildToManyParentsRelation CreateChildToManyParentsRelation(IRelationDefinition definition) => throw new NotSupportedException();
        public override IChildToOneParentRelation CreateChildToOneParentRelation(IRelationDefinition definition) => throw new NotSupportedException();
        public override IParentToOneChildRelation CreateParentToOneChildRelation(IRelationDefinition definition) => throw new NotSupportedException();
    }

    public class ParentToManyChildren : RelationBase, IParentToManyChildrenRelation
    {
        /// <summary>
        /// Stays null until StartTracking. IsDirty checks IsTracking first and MarkClean uses ?.,
        /// so neither fails before tracking starts.
        /// </summary>
        private DirtyValueCalculator _calculator;
        public ParentToManyChildren(string name) : base(name) { }
        public IList<long> Children { get; } = new List<long>();
        public override RelationRole Role => RelationRole.Parent;
        /// <summary>
        /// Dirty only while tracking, and only when Children differs from the snapshot taken at the
        /// last MarkClean.
        /// </summary>
        public override bool IsDirty => IsTracking && _calculator.IsDirty(Children);
        public void Add(long id) => Children.Add(id);
        public void AddRange(IEnumerable<long> ids) { foreach (var id in ids) Add(id); }
        /// <summary>
        /// Returns the live list, so any change made through the result changes Children.
        /// </summary>
        public override IList<long> GetIds() => Children;
        /// <summary>
        /// Clears first, so Children ends up exactly the given ids, duplicates included.
        /// </summary>
        public override void SetIds(IEnumerable<long> ids) { Clear(); AddRange(ids); }
        public override void Clear() => Children.Clear();
        /// <summary>
        /// The calculator has to exist before MarkClean, which takes the current Children as the
        /// original value.
        /// </summary>
        public override void StartTracking() { IsTracking = true; _calculator = new DirtyValueCalculator(); MarkClean(); }
        public override void MarkClean() => _calculator?.SetOriginalValue(Children);
        protected override string GetTypeName() => nameof(ParentToManyChildren);
    }
}
