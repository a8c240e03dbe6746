using Dortenex.M.Sdk.Models.Base;
using Dortenex.M.Sdk.Utilities;

namespace Dortenex.M.Sdk.Models.Factories
{
    /// <summary>
    /// Base class for the typed entity creator.
    /// </summary>
    /// <typeparam name="T">The entity type to be created.</typeparam>
    public abstract class TypedEntityCreatorBase<T> where T : EntityBase
    {
        /// <summary>
        /// Creates the entity.
        /// </summary>
        /// <param name="args">The arguments.</param>
        /// <returns>The entity.</returns>
        protected abstract T CreateEntity(EntityConstructionArgs args);

        /// <summary>
        /// Creates the asset.
        /// </summary>
        /// <param name="args">The arguments.</param>
        /// <returns>The entity.</returns>
        protected abstract T CreateAsset(EntityConstructionArgs args);

        /// <summary>
        /// Creates the mailing template.
        /// </summary>
        /// <param name="args">The arguments.</param>
        /// <returns>The entity.</returns>
        protected abstract T CreateMailTemplate(EntityConstructionArgs args);

        /// <summary>
        /// Creates the typed entity.
        /// </summary>
        /// <param name="args">The arguments.</param>
        /// <returns>A new created <see cref="EntityBase"/></returns>
        public T CreateTypedEntity(EntityConstructionArgs args)
        {
            SdkGuard.NotNull(nameof(args), args);
            // The definition name selects the concrete entity type below, so it must be present.
            SdkGuard.NotNullOrWhiteSpace(nameof(args.DefinitionName), args.DefinitionName);

            T entity;
            // Matching is exact and case-sensitive; any other name, including a different casing,
            // falls through to CreateEntity.
            switch (args.DefinitionName)
            {
                case "M.Asset":
                    entity = CreateAsset(args);
                    break;

                case "M.Mailing.Template":
                    entity = CreateMailTemplate(args);
                    break;

                default:
                    entity = CreateEntity(args);
                    break;
            }

            return entity;
        }
    }
}
