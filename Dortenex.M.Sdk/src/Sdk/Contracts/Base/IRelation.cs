using Dortenex.M.Framework.Essentials.LoadOptions;
using System.Collections.Generic;

namespace Dortenex.M.Sdk.Contracts.Base
{
    /// <summary>
    /// Represents a relation.
    /// </summary>
    public interface IRelation : IMember
    {
        /// <summary>
        /// Gets the role.
        /// </summary>
        RelationRole Role { get; }

        /// <summary>
        /// Gets the related entity identifiers.
        /// </summary>
        IList<long> GetIds();

        /// <summary>
        /// Sets the related entity identifiers.
        /// </summary>
        /// <param name="ids">The ids.</param>
        void SetIds(IEnumerable<long> ids);

        /// <summary>
        /// Clears the related entity identifiers.
        /// </summary>
        void Clear();
    }
}
