using Dortenex.M.Sdk.Utilities;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace Dortenex.M.Framework.Essentials.LoadOptions
{
    /// <summary>
    /// Offers instructions for loading relations.
    /// </summary>
    [DebuggerDisplay("{DebuggerDisplay,nq}")]
    public class RelationLoadOption : IRelationLoadOption
    {
        /// <summary>
        /// Each access returns a new instance, so changing one never affects another caller.
        /// </summary>
        public static IRelationLoadOption None => new RelationLoadOption(LoadOption.None);
        public static IRelationLoadOption All => new RelationLoadOption(LoadOption.All);

        /// <summary>
        /// Gets or sets the load option.
        /// </summary>
        public LoadOption LoadOption { get; set; }

        /// <summary>
        /// Gets or sets the relation specifications.
        /// </summary>
        public IRelationSpecification[] Relations { get; set; }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string DebuggerDisplay => "{" + this.LoadOption.ToString() + "}";

        /// <summary>
        /// Initializes a new instance of <see cref="RelationLoadOption"/>.
        /// </summary>
        public RelationLoadOption()
        {
        }

        /// <summary>
        /// Initializes a new instance of <see cref="RelationLoadOption"/>.
        /// </summary>
        /// <param name="loadOption">
        /// The <see cref="LoadOption"/> instance.
        /// </param>
        public RelationLoadOption(LoadOption loadOption)
        {
            this.LoadOption = loadOption;
        }

        /// <summary>
        /// Initializes a new instance of <see cref="RelationLoadOption"/>.
        /// </summary>
        /// <param name="relationNames">
        /// The relation names that needs to be loaded.
        /// </param>
        /// <remarks>
        /// A <see cref="RelationSpecification"/> is created for each given name.
        /// </remarks>
        public RelationLoadOption(IEnumerable<string> relationNames)
        {
            SdkGuard.NotNullOrWhiteSpaceEach(nameof(relationNames), relationNames);

            this.LoadOption = LoadOption.Custom;
            // Each name becomes a RelationSpecification with no role, so "Parent" is loaded
            // without regard to role.
            this.Relations = relationNames.Select(name => new RelationSpecification(name)).ToArray();
        }

        /// <summary>
        /// Initializes a new instance of <see cref="RelationLoadOption"/>.
        /// </summary>
        /// <param name="specs">
        /// The <see cref="IRelationSpecification"/> instances.
        /// </param>
        public RelationLoadOption(IEnumerable<RelationSpecification> specs)
        {
            SdkGuard.NotNullEach(nameof(specs), specs);

            this.LoadOption = LoadOption.Custom;
            // Keeps the given specifications themselves rather than copies, so later changes to
            // them show through this option.
            this.Relations = specs.ToArray();
        }

        /// <inheritdoc />
        public IRelationLoadOption DeepClone()
        {
            var result = new RelationLoadOption
            {
                LoadOption = this.LoadOption,
                Relations = this.Relations?.Select((rel) => rel.DeepClone()).ToArray()
            };

            return result;
        }

        /// <inheritdoc />
        public bool DeepEquals(IRelationLoadOption other)
        {
            if (other == null)
            {
                return false;
            }

            if (this.LoadOption != other.LoadOption)
            {
                return false;
            }

            if ((this.Relations == null && other.Relations != null)
                || (this.Relations != null && other.Relations == null))
            {
                return false;
            }

            if (this.Relations == null && other.Relations == null)
            {
                return true;
            }

            // The comparison depends on order and uses RelationSpecification.Equals. Specs match
            // on name and role, not on reference.
            return this.Relations.SequenceEqual(other.Relations);
        }
    }
}
