using Dortenex.M.Framework.Essentials.LoadOptions;
using System.Collections.Generic;
using System.Globalization;

namespace Dortenex.M.Framework.Essentials.LoadConfigurations
{
    /// <summary>
    /// Fluent builder; each method returns a builder so calls can be chained before Build.
    /// </summary>
    public interface IEntityLoadConfigurationBuilder
    {
        #region Culture Load Option

        /// <summary>
        /// Loads entities in all cultures.
        /// </summary>
        /// <param name="loadOption">The load option.</param>
        /// <returns></returns>
        IEntityLoadConfigurationBuilder InCultures(LoadOption loadOption);

        /// <summary>
        /// Loads entities in the specified cultures.
        /// </summary>
        /// <param name="cultures">Specifies the cultures.</param>
        /// <returns></returns>
        IEntityLoadConfigurationBuilder InCultures(params CultureInfo[] cultures);

        /// <summary>
        /// Loads entities in the specified cultures.
        /// </summary>
        /// <param name="cultures">Specifies the cultures.</param>
        /// <returns></returns>
        IEntityLoadConfigurationBuilder InCultures(IEnumerable<CultureInfo> cultures);

        /// <summary>
        /// Loads entities in the specified culture.
        /// </summary>
        /// <param name="culture">The culture.</param>
        /// <returns></returns>
        IEntityLoadConfigurationBuilder InCulture(CultureInfo culture);

        #endregion

        #region Property Load Option

        /// <summary>
        /// Loads entities with all / no properties.
        /// </summary>
        /// <param name="loadOption">The load option.</param>
        /// <returns></returns>
        IEntityLoadConfigurationBuilder WithProperties(LoadOption loadOption);

        /// <summary>
        /// Load entities with the specified properties.
        /// </summary>
        /// <param name="properties">The properties.</param>
        /// <returns></returns>
        IEntityLoadConfigurationBuilder WithProperties(params string[] properties);

        /// <summary>
        /// Load entities with the specified properties.
        /// </summary>
        /// <param name="properties">The properties.</param>
        /// <returns></returns>
        IEntityLoadConfigurationBuilder WithProperties(IEnumerable<string> properties);

        /// <summary>
        /// Loads the specified property.
        /// </summary>
        /// <param name="property">The property.</param>
        /// <returns></returns>
        IEntityLoadConfigurationBuilder WithProperty(string property);
        #endregion

        #region Relation Load Option

        /// <summary>
        /// Loads entities with all / no relations.
        /// </summary>
        /// <param name="loadOption">The load option.</param>
        /// <returns></returns>
        IEntityLoadConfigurationBuilder WithRelations(LoadOption loadOption);

        /// <summary>
        /// Load entities with the specified relations.
        /// </summary>
        /// <param name="specifications">The specifications.</param>
        /// <returns></returns>
        IEntityLoadConfigurationBuilder WithRelations(IEnumerable<RelationSpecification> specifications);

        /// <summary>
        /// Loads entities with the specified relations.
        /// </summary>
        /// <param name="specifications">The specifications.</param>
        /// <returns></returns>
        IEntityLoadConfigurationBuilder WithRelations(params RelationSpecification[] specifications);

        /// <summary>
        /// Load entities with the specified relations.
        /// </summary>
        /// <param name="relations">The relations.</param>
        /// <returns></returns>
        IEntityLoadConfigurationBuilder WithRelations(params string[] relations);

        /// <summary>
        /// Load entities with the specified relations.
        /// </summary>
        /// <param name="relations">The relations.</param>
        /// <returns></returns>
        IEntityLoadConfigurationBuilder WithRelations(IEnumerable<string> relations);
        
        /// <summary>
        /// Loads the specified relation.
        /// </summary>
        /// <param name="relation">The relation.</param>
        /// <returns></returns>
        IEntityLoadConfigurationBuilder WithRelation(string relation);
        
        /// <summary>
        /// Loads the specified relation with the given role
        /// </summary>
        /// <param name="relation">The relation.</param>
        /// <param name="role">The role.</param>
        /// <returns></returns>
        IEntityLoadConfigurationBuilder WithRelation(string relation, RelationRole? role);
        #endregion

        /// <summary>
        /// Builds the current load configuration.
        /// </summary>
        /// <returns></returns>
        IEntityLoadConfiguration Build();
    }
}
