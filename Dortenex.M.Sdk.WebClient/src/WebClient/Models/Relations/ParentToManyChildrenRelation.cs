/*
 * A parent-side relation that holds a mutable list of child ids and uses the same tracking scheme
 * as the child relations. Ids passed to the constructor, Add, AddRange, SetValue and SetIds go
 * through SdkGuard checks before they reach Children. StartTracking records the current list in a
 * DirtyValueCalculator. IsDirty compares Children against that record and is false while not
 * tracking, and MarkClean makes the current list the new baseline.
 */
using Newtonsoft.Json;
using Dortenex.M.Framework.Essentials.LoadOptions;
using Dortenex.M.Sdk.Contracts.Base;
using Dortenex.M.Sdk.Models.Base;
using Dortenex.M.Sdk.Models.Tracking;
using Dortenex.M.Sdk.Utilities;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Dortenex.M.Sdk.WebClient.Models.Relations
{
    /// <summary>
    /// A relation between a parent and 0 or more children.
    /// </summary>
    internal class ParentToManyChildrenRelation : RelationBase, IParentToManyChildrenRelation
    {
        #region Fields

        /// <summary>
        /// Created only by StartTracking and null until then.
        /// </summary>
        private DirtyValueCalculator _dirtyValueCalculator;

        #endregion

        #region Properties

        /// <summary>
        /// List of id's to the entities on the children side of the relation.
        /// </summary>
        public IList<long> Children { get; private set; }

        /// <inheritdoc />
        public override RelationRole Role => RelationRole.Parent;

        /// <inheritdoc />
        public override bool IsDirty
        {
            get
            {
                if (!IsTracking)
                {
                    return false;
                }

                return _dirtyValueCalculator.IsDirty(Children);
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Construct a new instance.
        /// </summary>
        /// <param name="name"></param>
        public ParentToManyChildrenRelation(string name)
            : this(name, Enumerable.Empty<long>()) { }

        /// <summary>
        /// Construct a new instance.
        /// </summary>
        /// <param name="name"></param>
        /// <param name="childIds"></param>
        public ParentToManyChildrenRelation(string name, IEnumerable<long> childIds)
            : base(name)
        {
            SdkGuard.ValidIds(nameof(childIds), childIds);

            // ToList copies the ids, so the caller's sequence stays independent of Children.
            Children = childIds.ToList();
        }

        #endregion

        /// <inheritdoc />
        public void Add(long id)
        {
            SdkGuard.ValidId(nameof(id), id);

            // There is no duplicate check: adding 3 to [3] leaves [3, 3].
            Children.Add(id);
        }

        /// <inheritdoc />
        public void AddRange(IEnumerable<long> ids)
        {
            // The whole sequence is validated first, so if the guard throws, Children is
            // unchanged.
            SdkGuard.ValidIds(nameof(ids), ids);

            foreach (var id in ids)
            {
                Children.Add(id);
            }
        }

        /// <inheritdoc />
        public void SetValue(IEnumerable<long> ids)
        {
            SdkGuard.ValidIds(nameof(ids), ids);

            // Has the same effect as SetIds: the list is replaced by a fresh copy rather than
            // edited.
            Children = ids.ToList();
        }

        /// <inheritdoc />
        public override IList<long> GetIds()
        {
            // The live list is returned, so edits made through it change Children directly.
            return Children;
        }

        /// <inheritdoc />
        public override void SetIds(IEnumerable<long> ids)
        {
            SdkGuard.ValidIds(nameof(ids), ids);

            Children = ids.ToList();
        }

        /// <inheritdoc />
        public override void Clear()
        {
            // Empties the existing list in place, so a list obtained earlier from GetIds is
            // emptied too.
            Children.Clear();
        }

        /// <inheritdoc />
        public override void StartTracking()
        {
            // Only the first call creates a calculator and a baseline; later calls return here.
            if (IsTracking)
            {
                return;
            }

            IsTracking = true;

            _dirtyValueCalculator = new DirtyValueCalculator();
            _dirtyValueCalculator.SetOriginalValue(Children);
        }

        /// <inheritdoc />
        public override void MarkClean()
        {
            if (IsTracking)
            {
                _dirtyValueCalculator.SetOriginalValue(Children);
            }
        }

        [ExcludeFromCodeCoverage]
        protected override string GetTypeName()
        {
            return nameof(ParentToManyChildrenRelation);
        }
    }
}
