/*
 * A child-side relation that holds a mutable list of parent ids and can track changes. Ids passed
 * to the constructor, Add, AddRange and SetIds go through SdkGuard checks first. StartTracking
 * records the current list as the original value in a DirtyValueCalculator. IsDirty compares
 * Parents against that record and reports false before tracking starts. MarkClean moves the
 * baseline to the current list.
 */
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
    /// A relation between a child and 0 or more parents.
    /// </summary>
    internal class ChildToManyParentsRelation : ChildRelationBase, IChildToManyParentsRelation
    {
        #region Fields

        /// <summary>
        /// Null until StartTracking runs; IsDirty and MarkClean only use it while IsTracking is
        /// true.
        /// </summary>
        private DirtyValueCalculator _dirtyValueCalculator;

        #endregion

        #region Properties

        /// <summary>
        /// List of id's to the entities on the parent side of the relation.
        /// </summary>
        public IList<long> Parents { get; private set; }

        /// <inheritdoc />
        public override RelationRole Role => RelationRole.Child;

        /// <inheritdoc />
        public override bool IsDirty
        {
            get
            {
                if (!IsTracking)
                {
                    return false;
                }

                return _dirtyValueCalculator.IsDirty(Parents);
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Construct a new instance.
        /// </summary>
        /// <param name="name"></param>
        public ChildToManyParentsRelation(string name)
            : this(name, Enumerable.Empty<long>()) { }

        /// <summary>
        /// Construct a new instance.
        /// </summary>
        /// <param name="name"></param>
        /// <param name="parentIds"></param>
        public ChildToManyParentsRelation(string name, IEnumerable<long> parentIds)
            : base(name)
        {
            SdkGuard.ValidIds(nameof(parentIds), parentIds);

            // ToList builds a new list, so later changes to the caller's sequence don't reach
            // Parents.
            Parents = parentIds.ToList();
        }

        #endregion

        /// <inheritdoc />
        public void Add(long id)
        {
            SdkGuard.ValidId(nameof(id), id);

            // Duplicates are not filtered: adding 7 to [7] gives [7, 7].
            Parents.Add(id);
        }

        /// <inheritdoc />
        public void AddRange(IEnumerable<long> ids)
        {
            // The whole sequence is validated before the loop, so if the guard throws, no id has
            // been added.
            SdkGuard.ValidIds(nameof(ids), ids);

            foreach (var id in ids)
            {
                Parents.Add(id);
            }
        }

        /// <inheritdoc />
        public override IList<long> GetIds()
        {
            // Returns the live list, not a copy, so changes made through it change Parents
            // directly.
            return Parents;
        }

        /// <inheritdoc />
        public override void SetIds(IEnumerable<long> ids)
        {
            SdkGuard.ValidIds(nameof(ids), ids);

            // Replaces the list object instead of editing it in place, so a list obtained earlier
            // from GetIds no longer reflects Parents.
            Parents = ids.ToList();
        }

        /// <inheritdoc />
        public override void Clear()
        {
            Parents.Clear();
        }

        /// <inheritdoc />
        public override void StartTracking()
        {
            // Later calls return here and keep the first recorded baseline.
            if (IsTracking)
            {
                return;
            }

            IsTracking = true;

            _dirtyValueCalculator = new DirtyValueCalculator();
            _dirtyValueCalculator.SetOriginalValue(Parents);
        }

        /// <inheritdoc />
        public override void MarkClean()
        {
            if (IsTracking)
            {
                _dirtyValueCalculator.SetOriginalValue(Parents);
            }
        }

        [ExcludeFromCodeCoverage]
        protected override string GetTypeName()
        {
            return nameof(ChildToManyParentsRelation);
        }
    }
}
