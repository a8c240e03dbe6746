/*
 * A child-side relation that holds at most one parent id, as a nullable long, and can track
 * changes. All writes go through the Parent setter and its id guard, whether they come from SetId,
 * SetIds or Clear. GetIds and SetIds translate between the single value and a sequence of zero or
 * one id. Tracking works the same way as in the list relations: StartTracking records the parent,
 * IsDirty compares against it, and MarkClean moves the baseline.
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
    /// A relation between a child and 0 or 1 parents.
    /// </summary>
    internal class ChildToOneParentRelation : ChildRelationBase, IChildToOneParentRelation
    {
        #region Fields

        private DirtyValueCalculator _dirtyValueCalculator;

        /// <summary>
        /// Null means the relation currently has no parent.
        /// </summary>
        private long? _parent;

        #endregion

        #region Properties

        /// <summary>
        /// Actual value of this child relation, the id of the parent entity.
        /// </summary>
        public long? Parent
        {
            get { return _parent; }

            set
            {
                SdkGuard.ValidId(nameof(value), value);

                _parent = value;
            }
        }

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

                return _dirtyValueCalculator.IsDirty(Parent);
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Construct a new instance.
        /// </summary>
        /// <param name="name"></param>
        public ChildToOneParentRelation(string name)
            : base(name) { }

        #endregion

        /// <inheritdoc />
        public long? GetId()
        {
            return Parent;
        }

        /// <inheritdoc />
        public void SetId(long? id)
        {
            SdkGuard.ValidId(nameof(id), id);

            Parent = id;
        }

        /// <inheritdoc />
        public override IList<long> GetIds()
        {
            if (Parent.HasValue)
            {
                // A new array is built on each call, so editing the result leaves Parent
                // unchanged; with no parent the result is an empty array.
                return new[] { Parent.Value };
            }

            return new long[] { };
        }

        /// <inheritdoc />
        public override void SetIds(IEnumerable<long> ids)
        {
            SdkGuard.NotNullMaxOneId(nameof(ids), ids);

            // The first id, if any, becomes Parent: [42] sets Parent to 42, and an empty sequence
            // sets it to null.
            if (ids.Any())
            {
                Parent = ids.First();
            }
            else
            {
                Parent = null;
            }
        }

        /// <inheritdoc />
        public override void Clear()
        {
            Parent = null;
        }

        /// <inheritdoc />
        public override void StartTracking()
        {
            // Repeated calls keep the first recorded parent as the baseline.
            if (IsTracking)
            {
                return;
            }

            IsTracking = true;

            _dirtyValueCalculator = new DirtyValueCalculator();
            _dirtyValueCalculator.SetOriginalValue(Parent);
        }

        /// <inheritdoc />
        public override void MarkClean()
        {
            if (IsTracking)
            {
                // Without tracking this does nothing, since no calculator exists yet.
                _dirtyValueCalculator.SetOriginalValue(Parent);
            }
        }

        [ExcludeFromCodeCoverage]
        protected override string GetTypeName()
        {
            return nameof(ChildToOneParentRelation);
        }
    }
}
