using System.Collections.Generic;
using System.Globalization;
using Dortenex.M.Framework.Essentials.LoadOptions;

namespace Dortenex.M.Framework.Essentials.LoadConfigurations
{
    /// <summary>
    /// Represents a builder that has details on how to load entities.
    /// </summary>
    public interface IEntityLoadConfigurationBuilder
    {
        /// <summary>
        /// With a culture load option to specify which cultures to load for all entities.
        /// </summary>
        /// <param name="loadOption"></param>
        /// <returns></returns>
        IEntityLoadConfigurationBuilder InCultures(LoadOption loadOption);

        /// <summary>
        /// With the given cultures to make available on all entity values.
        /// </summary>
        /// <param name="cultures"></param>
        /// <returns></returns>
        IEntityLoadConfigurationBuilder InCultures(params CultureInfo[] cultures);

        /// <summary>
        /// With the given cultures to make available on all entity values.
        /// </summary>
        /// <param name="cultures"></param>
        /// <returns></returns>
        IEntityLoadConfigurationBuilder InCultures(IEnumerable<CultureInfo> cultures);

        /// <summary>
        /// With the given cultures to make available on all entity values.
        /// </summary>
        /// <param name="culture"></param>
        /// <returns></returns>
        IEntityLoadConfigurationBuilder InCulture(CultureInfo culture);

        /// <summary>
        /// With a property load option to specify which properties to load for all entities.
        /// </summary>
        /// <param name="loadOption"></param>
        /// <returns></returns>
        IEntityLoadConfigurationBuilder WithProperties(LoadOption loadOption);

        /// <summary>
        /// With the given properties to make available on all entity values.
        /// </summary>
        /// <param name="properties"></param>
        /// <returns></returns>
        IEntityLoadConfigurationBuilder WithProperties(params string[] properties);

        /// <summary>
        /// With the given properties to make available on all entity values.
        /// </summary>
        /// <param name="properties"></param>
        /// <returns></returns>
        IEntityLoadConfigurationBuilder WithProperties(IEnumerable<string> properties);

        /// <summary>
        /// With the given property to make available on all entity values.
        /// </summary>
        /// <param name="property"></param>
        /// <returns></returns>
        IEntityLoadConfigurationBuilder WithProperty(string property);

        /// <summary>
        /// With a relation load option to specify which relation to load for all entities.
        /// </summary>
        /// <param name="loadOption"></param>
        /// <returns></returns> 
        IEntityLoadConfigurationBuilder WithRelations(LoadOption loadOption);

        /// <summary>
        /// With the given relation specifications to make available on all entity values.
        /// </summary>
        /// <param name="specifications"></param>
        /// <returns></returns>
        IEntityLoadConfigurationBuilder WithRelations(IEnumerable<RelationSpecification> specifications);

        /// <summary>
        /// With the given relation specifications to make with the given role available on all entity values.
        /// </summary>
        /// <param name="specifications"></param>
        /// <returns></returns>
        IEntityLoadConfigurationBuilder WithRelations(params RelationSpecification[] specifications);

        /// <summary>
        /// With the given relation specifications to make available on all entity values.
        /// </summary>
        /// <param name="relations"></param>
        /// <returns></returns>
        IEntityLoadConfigurationBuilder WithRelations(params string[] relations);

        /// <summary>
        /// With the given relation specifications to make available on all entity values.
        /// </summary>
        /// <param name="relations"></param>
        /// <returns></returns>
        IEntityLoadConfigurationBuilder WithRelations(IEnumerable<string> relations);

        /// <summary>
        /// With the given relation specification to make available on all entity values.
        /// </summary>
        /// <param name="relation"></param>
        /// <returns></returns>
        IEntityLoadConfigurationBuilder WithRelation(string relation);

        /// <summary>
        /// With the given relation specification to make with the given role available on all entity values.
        /// </summary>
        /// <param name="relation"></param>
        /// <param name="role"></param>
        /// <returns></returns>
        IEntityLoadConfigurationBuilder WithRelation(string relation, RelationRole? role);

        /// <summary>
        /// Builds the specified <see cref="IEntityLoadConfiguration"/> instance.
        /// </summary>
        /// <returns></returns>
        IEntityLoadConfiguration Build();
    }
}
