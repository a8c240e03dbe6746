using System.Collections.Generic;

namespace Dortenex.M.Sdk.Contracts.Base
{
    /// <summary>
    /// Represents a to many relation.
    /// </summary>
    public interface IToManyRelation : IRelation
    {
        /// <summary>
        /// Adds the id.
        /// For paged relations the id is only added to the relation structure and the order value is defaulted. 
        /// To specify the order of relation members while keeping the pagination abilities, see <see cref="Querying.Samples.EntityExtensions.AddRelationMember(Contracts.Base.IEntity, string, long, int?)"/>.
        /// Any ids already in the relation will be in the same order as loaded from the pages, new ids will be appended at the end and in the order they were set/added.
        /// </summary>
        /// <param name="id">The id.</param>
        void Add(long id);

        /// <summary>
        /// Adds a range of ids.        
        /// For paged relations the ids are only added to the relation structure and the order value is defaulted. 
        /// To specify the order of relation members while keeping the pagination abilities, see <see cref="Querying.Samples.EntityExtensions.AddRelationMember(Contracts.Base.IEntity, string, long, int?)"/>.
        /// Any ids already in the relation will be in the same order as loaded from the pages, new ids will be appended at the end and in the order they were set/added.
        /// </summary>
        /// <param name="ids">The ids.</param>
        void AddRange(IEnumerable<long> ids);
    }
}
