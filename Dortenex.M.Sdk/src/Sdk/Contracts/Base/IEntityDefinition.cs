using Dortenex.M.Framework.Essentials.LoadOptions;
using System.Collections.Generic;
using System.Globalization;

namespace Dortenex.M.Sdk.Contracts.Base
{
    /// <summary>
    /// Represents an entity definition.
    /// </summary>
    public interface IEntityDefinition : IResource
    {
        /// <summary>
        /// Gets the unique id.
        /// </summary>
        long? Id { get; }

        /// <summary>
        /// Gets a boolean value that indicates whether this is a new definition.
        /// </summary>
        bool IsNew { get; }

        /// <summary>
        /// Gets the unique name.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Gets or sets the display template.
        /// </summary>
        string DisplayTemplate { get; set; }

        /// <summary>
        /// Gets or sets a flag indicating whether this is a taxonomy item definition.
        /// </summary>
        bool IsTaxonomyItemDefinition { get; set; }

        /// <summary>
        /// Gets or sets a flag indicating whether this is a path enabled definition.
        /// </summary>
        bool IsPathEnabledDefinition { get; set; }

        /// <summary>
        /// Gets or sets a flag indicating whether manual sorting of related entities of this type are allowed.
        /// </summary>
        bool IsManualSortingAllowed { get; set; }

        /// <summary>
        /// Specifies whether the entity definition is system data.
        /// </summary>
        bool IsSystemOwned { get; set; }

        /// <summary>
        /// Gets the labels.
        /// </summary>
        IDictionary<CultureInfo, string> Labels { get; }

        /// <summary>
        /// Gets the collection of member groups.
        /// </summary>
        IList<IMemberGroup> MemberGroups { get; }

        /// <summary>
        /// Gets the named property definition of this instance of <see cref="IEntityDefinition"/>.
        /// </summary>
        /// <param name="name">The property name.</param>
        /// <returns>Value, or null if the property was not found.</returns>
        /// <remarks>Disposing of this instance also disposes of the included property definitions.</remarks>
        IPropertyDefinition GetPropertyDefinition(string name);

        /// <summary>
        /// Gets the named property definition of this instance of <see cref="IEntityDefinition"/>.
        /// </summary>
        /// <typeparam name="T">The type of the property definition.</typeparam>
        /// <param name="name">The property name.</param>
        /// <returns>Value, or null for value types, if the property was not found.</returns>
        /// <remarks>Disposing of this instance also disposes of the included property definitions.</remarks>
        T GetPropertyDefinition<T>(string name) where T : IPropertyDefinition;

        /// <summary>
        /// Gets all property definitions for this instance of <see cref="IEntityDefinition"/>.
        /// </summary>
        /// <returns>A collection of <see cref="IPropertyDefinition"/>.</returns>
        /// <remarks>Disposing of this instance also disposes of the included property definitions.</remarks>
        IList<IPropertyDefinition> GetPropertyDefinitions();

        /// <summary>
        /// Gets the named relation definition of this instance of <see cref="IEntityDefinition"/>.
        /// </summary>
        /// <param name="name">The relation name.</param>
        /// <param name="role">The relation role.</param>
        /// <returns>Value, or null for value types, if the relation was not found.</returns>
        /// <remarks>Disposing of this instance also disposes of the included relation definitions.</remarks>
        IRelationDefinition GetRelationDefinition(string name, RelationRole role);

        /// <summary>
        /// Gets all relation definitions for this instance of <see cref="IEntityDefinition"/>.
        /// </summary>
        /// <returns>A collection of <see cref="IRelationDefinition"/>.</returns>
        /// <remarks>Disposing of this instance also disposes of the included relation definitions.</remarks>
        IList<IRelationDefinition> GetRelationDefinitions();
    }
}
