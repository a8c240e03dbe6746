using Dortenex.M.Framework.Essentials.LoadOptions;
using Dortenex.M.Sdk.Contracts.Base;
using System.Threading.Tasks;

namespace Dortenex.M.Sdk.Factories
{
    /// <summary>
    /// Creates new entities from a definition, given either by name or as the definition object
    /// itself.
    /// </summary>
    public interface IEntityFactory
    {
        /// <summary>
        /// Creates an entity from its definition.
        /// </summary>
        /// <param name="definitionName">The name of the definition of the entity to be created.</param>
        /// <param name="cultureLoadOption">The culture load option to be used.</param>
        /// <returns>A <see cref="Task{IEntity}"/> representing the result of the asynchronous operation.</returns>
        Task<IEntity> CreateAsync(string definitionName, ICultureLoadOption cultureLoadOption = null);

        /// <summary>
        /// Creates an entity from its definition.
        /// </summary>
        /// <param name="definition">The definition of the entity to be created.</param>
        /// <param name="cultureLoadOption">The culture load option to be used.</param>
        /// <returns>A <see cref="Task{IEntity}"/> representing the result of the asynchronous operation.</returns>
        Task<IEntity> CreateAsync(IEntityDefinition definition, ICultureLoadOption cultureLoadOption = null);
    }
}
