namespace Dortenex.M.Sdk.Contracts.Base
{
    /// <summary>
    /// Represents a to one relation.
    /// </summary>
    public interface IToOneRelation : IRelation
    {
        /// <summary>
        /// Gets the related entity identifier.
        /// </summary>
        long? GetId();

        /// <summary>
        /// Sets the related entity identifier.
        /// </summary>
        /// <param name="id">The id.</param>
        void SetId(long? id);
    }
}
