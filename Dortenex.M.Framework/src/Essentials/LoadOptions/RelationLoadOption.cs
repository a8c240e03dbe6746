using LoadOptionConstants = Dortenex.M.Framework.Essentials.LoadOptions.LoadOption;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Dortenex.M.Framework.Utilities;

namespace Dortenex.M.Framework.Essentials.LoadOptions
{
    /// <summary>
    /// Load option that selects which relations are loaded: none, all, or a custom set of
    /// <see cref="IRelationSpecification"/> objects, each naming a relation and optionally a role.
    /// </summary>
    [DebuggerDisplay("{DebuggerDisplay,nq}")]
    public class RelationLoadOption : IRelationLoadOption, ILoadOption
    {
        /// <summary>
        /// "Don't select any relations."
        /// </summary>
        public static IRelationLoadOption None => new RelationLoadOption(LoadOptionConstants.None);

        /// <summary>
        /// "Select all possible relations as defined by the current data model."
        /// </summary>
        public static IRelationLoadOption All => new RelationLoadOption(LoadOptionConstants.All);

        /// <summary>
        /// <see cref="LoadOption"/>
        /// </summary>
        public LoadOption LoadOption { get; set; }

        /// <summary>
        /// The relations to select when the load option is custom.
        /// </summary>
        public IRelationSpecification[] Relations { get; set; }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string DebuggerDisplay => "{" + this.LoadOption.ToString() + "}";

        /// <inheritdoc />
        public RelationLoadOption() { }

        /// <inheritdoc />
        public RelationLoadOption(LoadOption loadOption)
        {
            this.LoadOption = loadOption;
        }

        public RelationLoadOption(params string[] relationNames) : this((IEnumerable<string>)relationNames) { }

        /// <inheritdoc />
        public RelationLoadOption(IEnumerable<string> relationNames)
        {
            Guard.NotNullOrWhiteSpaceEach(nameof(relationNames), relationNames);

            this.LoadOption = LoadOptionConstants.Custom;
            // The names are materialized once before projecting, so a lazy sequence is enumerated
            // a single time after the guard has checked it.
            Relations = (from relation in relationNames.ToArray()
                            select new RelationSpecification(relation)).ToArray();
        }

        /// <inheritdoc />
        public RelationLoadOption(IEnumerable<RelationSpecification> specs)
        {
            Guard.NotNullEach(nameof(specs), specs);

            this.LoadOption = LoadOptionConstants.Custom;
            // Copies into a new array, so later changes to the caller's collection do not reach
            // this option.
            this.Relations = specs.ToArray();
        }

        /// <summary>
        /// Deep clone.
        /// </summary>
        /// <returns>Returns a deep clone of the current instance.</returns>
        public IRelationLoadOption DeepClone()
        {
            // Each specification is cloned, so mutating the clone's relations never affects this
            // instance; a null Relations array stays null.
            return new RelationLoadOption
            {
                LoadOption = this.LoadOption,
                Relations = Relations?.Select(rel => rel.DeepClone()).ToArray()
            };
        }

        /// <summary>
        /// Deeply compares this RelationLoadOption instance with another for value-based equality.
        /// </summary>
        /// <param name="other">The other instance.</param>
        /// <returns>Returns a value indicating whether this RelationLoadOption instance is equal to the other one.</returns>
        public bool DeepEquals(IRelationLoadOption other)
        {
            if (other == null)
                return false;

            if (LoadOption != other.LoadOption)
                return false;

            // A null and a non-null relation array never match, so this check keeps the
            // SequenceEqual below from receiving a null argument.
            if ((Relations == null && other.Relations != null) ||
                (Relations != null && other.Relations == null))
                return false;

            // SequenceEqual is order-sensitive and uses RelationSpecification.Equals, so [a, b]
            // and [b, a] compare as different.
            return
                (Relations == null && other.Relations == null || Relations.SequenceEqual(other.Relations));
        }
    }

    /// <summary>
    /// Identifies one relation by name, optionally narrowed to a single role, for use in a custom
    /// relation load option.
    /// </summary>
    [DebuggerDisplay("{DebuggerDisplay,nq}")]
    public class RelationSpecification : IRelationSpecification
    {
        public string Name { get; private set; }
        public RelationRole? Role { get; private set; }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string DebuggerDisplay => Role.HasValue ?
            "{" + Name + "." + Role.ToString() + "}" :
            "{" + Name + "}";

        public RelationSpecification() { }
        public RelationSpecification(string name, RelationRole? role = null)
        {
            Guard.NotNull(nameof(name), name);

            Name = name;
            Role = role;
        }

        public RelationSpecification(IRelationSpecification spec)
        {
            Guard.NotNull(nameof(spec), spec);

            Name = spec.Name;
            Role = spec.Role;
        }

        public IRelationSpecification DeepClone()
        {
            return new RelationSpecification
            {
                Name = Name,
                Role = Role
            };
        }

        public override int GetHashCode()
        {
            // A null role contributes 0, so "x" with no role and "x" with a role whose hash is 0
            // share a hash code; Equals still tells them apart.
            return (((17 * 23) + Name.GetHashCode()) * 23) + (Role.HasValue ? Role.GetHashCode() : 0);
        }

        public override bool Equals(object obj)
        {
            // Only RelationSpecification instances compare equal; another IRelationSpecification
            // implementation with the same values returns false.
            var other = obj as RelationSpecification;
            if (other == null)
                return false;

            // A role on one side only makes the specifications unequal, even when the names match.
            if (!Role.HasValue && other.Role.HasValue || Role.HasValue && !other.Role.HasValue)
                return false;

            return Name == other.Name && Role == other.Role;
        }
    }
}
