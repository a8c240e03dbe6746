using Dortenex.M.Sdk.Contracts.Base;
using Dortenex.M.Sdk.Models.Base;

namespace Dortenex.M.Sdk.Factories
{
    /// <summary>
    /// Base of the client's typed entity factory.
    /// </summary>
    public abstract class TypedEntityFactoryBase : ITypedEntityFactory
    {
        protected TypedEntityFactoryBase(IMClient client)
        {
        }

        public abstract IEntity CreateEntity(EntityConstructionArgs args);
    }
}
