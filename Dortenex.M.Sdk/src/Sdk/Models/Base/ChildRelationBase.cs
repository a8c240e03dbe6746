using Dortenex.M.Sdk.Contracts.Base;

namespace Dortenex.M.Sdk.Models.Base
{
    /// <summary>
    /// Base relation class for a child relation on an entity.
    /// </summary>
    /// <seealso cref="RelationBase" />
    /// <seealso cref="IChildRelation" />
    public abstract class ChildRelationBase : RelationBase, IChildRelation
    {
        /// <summary>
        /// Gets a value that indicates whether or not this child relation should inherit the security configuration of its parent entity.
        /// </summary>
        public bool InheritsSecurity { get; set; } = true;

        /// <summary>
        /// Creates an instance of the <see cref="ChildRelationBase"/> class with the given <paramref name="name"/>.
        /// </summary>
        /// <param name="name">The name of the relation.</param>
        protected ChildRelationBase(string name) : base(name)
        {
            //Nothing to do here.
        }
    }
}
