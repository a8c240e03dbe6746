using System.Threading.Tasks;

namespace Dortenex.M.Sdk.Contracts.Base
{
    /// <summary>
    /// Represents a typed entity.
    /// </summary>
    public interface ITypedEntity : IEntity
    {
        /// <summary>
        /// Loads typed members asynchronously.
        /// </summary>
        Task LoadTypedMembersAsync();
    }
}
