using System.Diagnostics;

using Dortenex.M.Sdk.Utilities;

namespace Dortenex.M.Framework.Essentials.LoadOptions
{
    /// <summary>
    /// Offers the specification of a relation.
    /// </summary>
    [DebuggerDisplay("{DebuggerDisplay,nq}")]
    public class RelationSpecification : IRelationSpecification
    {
        private string name;

        /// <summary>
        /// Gets or sets the name of the relation.
        /// </summary>
        public string Name
        {
            // A default-constructed spec has a null name until one is assigned, because only the
            // setter validates.
            get => this.name;

            set
            {
                // Any assignment, including from the constructors and DeepClone, rejects null,
                // empty or whitespace names.
                SdkGuard.NotNullOrWhiteSpace(nameof(value), value);

                this.name = value;
            }
        }

        /// <inheritdoc />
        public RelationRole? Role { get; set; }

        /// <summary>
        /// Displays, for example, {Parent.Child} when a role is set, and {Parent} when it is not.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string DebuggerDisplay => this.Role != null ? "{" + Name + "." + this.Role.ToString() + "}" : "{" + Name + "}";

        /// <summary>
        /// Initializes a new instance of <see cref="RelationSpecification"/>.
        /// </summary>
        public RelationSpecification()
        {
        }

        /// <summary>
        /// Initializes a new instance of <see cref="RelationSpecification"/>.
        /// </summary>
        /// <param name="name">
        /// The relation name.
        /// </param>
        /// <param name="role">
        /// The relation role.
        /// </param>
        public RelationSpecification(string name, RelationRole? role = null)
        {
            SdkGuard.NotNullOrWhiteSpace(nameof(name), name);

            this.Name = name;
            this.Role = role;
        }

        /// <summary>
        /// Initializes a new instance of <see cref="RelationSpecification"/>.
        /// </summary>
        /// <param name="spec">
        /// The relation specification to clone.
        /// </param>
        public RelationSpecification(IRelationSpecification spec)
        {
            SdkGuard.NotNull(nameof(spec), spec);

            this.Name = spec.Name;
            this.Role = spec.Role;
        }

        /// <inheritdoc />
        public IRelationSpecification DeepClone()
        {
            var result = new RelationSpecification
            {
                Name = this.Name,
                Role = this.Role
            };

            return result;
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            // Combines name and role with the usual 17/23 scheme, so specs equal under Equals give
            // equal hashes. A null role adds 0.
            int hash = 17;
            hash = hash * 23 + this.Name.GetHashCode();
            hash = hash * 23 + (this.Role?.GetHashCode() ?? 0);

            return hash;
        }

        /// <inheritdoc />
        public override bool Equals(object obj)
        {
            var rhs = obj as RelationSpecification;
            if (rhs == null)
            {
                return false;
            }

            // A spec with a role never equals one without a role, even when the names match.
            if ((Role != null && rhs.Role == null) || (Role == null && rhs.Role != null))
            {
                return false;
            }

            // Names are compared with ordinal, case-sensitive string equality, so "parent" does
            // not equal "Parent".
            return this.Name == rhs.Name && this.Role == rhs.Role;
        }
    }
}
