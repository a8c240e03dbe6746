using Dortenex.M.Sdk.Contracts.Base;
using Dortenex.M.Sdk.Models.Base;

namespace Dortenex.M.Sdk.Factories
{
    /// <summary>
    /// Creates the entity object for loaded entity data.
    /// </summary>
    public interface ITypedEntityFactory
    {
        IEntity CreateEntity(EntityConstructionArgs args);
    }
}
