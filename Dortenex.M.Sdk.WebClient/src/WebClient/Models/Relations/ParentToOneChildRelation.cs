/*
 * Parent side of a relation holding at most one child id, with optional change tracking. Every
 * write goes through the Child setter, which validates the id, and GetIds and SetIds present the
 * value as a list of zero or one element. Tracking records the child at StartTracking; IsDirty
 * compares the current child with that record, and MarkClean replaces the record with the current
 * value.
 */
using Dortenex.M.Framework.Essentials.LoadOptions;
using Dortenex.M.Sdk.Contracts.Base;
using Dortenex.M.Sdk.Models.Base;
using Dortenex.M.Sdk.Models.Tracking;
using Dortenex.M.Sdk.Utilities;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Dortenex.M.Sdk.WebClient.Models.Relations
{
    internal class ParentToOneChildRelation : RelationBase, IParentToOneChildRelation
    {
        private DirtyValueCalculator _dirtyValueCalculator;

        private long? _child;
        public long? Child
        {
            get => _child;
            set
            {
                SdkGuard.ValidId(nameof(value), value);
                _child = value;
            }
        }

        public override RelationRole Role => RelationRole.Parent;

        public override bool IsDirty
        {
            get
            {
                // Without tracking no calculator exists, so an untracked relation always reports
                // clean.
                if (!IsTracking)
                    return false;

                return _dirtyValueCalculator.IsDirty(Child);
            }
        }

        public ParentToOneChildRelation(string name) : base(name)
        { }

        public long? GetId()
        {
            return Child;
        }

        public void SetId(long? id)
        {
            SdkGuard.ValidId(nameof(id), id);
            Child = id;
        }

        public override IList<long> GetIds()
        {
            return Child.HasValue ? new long[] { Child.Value } : Array.Empty<long>();
        }

        public override void SetIds(IEnumerable<long> ids)
        {
            SdkGuard.NotNullMaxOneId(nameof(ids), ids);
            // After the guard at most one id remains; an empty sequence clears the child.
            if (ids.Any())
                Child = ids.First();
            else
                Child = null;
        }

        public override void Clear()
        {
            Child = null;
        }

        public override void StartTracking()
        {
            // Repeated calls keep the first recorded value rather than resetting it.
            if (IsTracking)
                return;

            IsTracking = true;
            _dirtyValueCalculator = new DirtyValueCalculator();
            _dirtyValueCalculator.SetOriginalValue(Child);
        }

        public override void MarkClean()
        {
            if (IsTracking)
                _dirtyValueCalculator.SetOriginalValue(Child);
        }

        [ExcludeFromCodeCoverage]
        protected override string GetTypeName()
        {
            return nameof(ParentToOneChildRelation);
        }
    }
}
