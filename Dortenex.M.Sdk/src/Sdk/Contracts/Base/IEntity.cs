using Dortenex.M.Framework.Essentials.LoadOptions;
using Dortenex.M.Sdk.Contracts.DirtyTracking;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading.Tasks;

namespace Dortenex.M.Sdk.Contracts.Base
{
    /// <summary>
    /// Represents an entity.
    /// </summary>
    public interface IEntity : IResource, IDirtyTracking
    {
        /// <summary>
        /// Gets the unique id.
        /// </summary>
        long? Id { get; }

        /// <summary>
        /// Gets or sets the unique identifier.
        /// </summary>
        string Identifier { get; set; }

        /// <summary>
        /// Gets a boolean value that indicates whether this is a new entity.
        /// </summary>
        bool IsNew { get; }

        /// <summary>
        /// Gets the name of the definition.
        /// </summary>
        string DefinitionName { get; }

        /// <summary>
        /// Gets the user id of the user that has locked the entity.
        /// </summary>
        long? LockedBy { get; }

        /// <summary>
        /// Gets the timestamp when the entity has been locked.
        /// </summary>
        DateTime? LockedOn { get; }

        /// <summary>
        /// Gets or sets a flag indicating whether the entity is a root taxonomy item.
        /// </summary>
        bool IsRootTaxonomyItem { get; set; }

        /// <summary>
        /// Gets or sets a flag indicating whether the entity is a root path item.
        /// </summary>
        bool IsPathRoot { get; set; }

        /// <summary>
        /// Specifies whether the entity inherits security from the parent.
        /// </summary>
        bool InheritsSecurity { get; set; }

        /// <summary>
        /// Specifies whether the entity is system data.
        /// </summary>
        bool IsSystemOwned { get; set; }

        /// <summary>
        /// Gets the version.
        /// </summary>
        long Version { get; }

        /// <summary>
        /// Gets the available cultures.
        /// </summary>
        IReadOnlyList<CultureInfo> Cultures { get; }

        /// <summary>
        /// Gets all loaded properties.
        /// </summary>
        IReadOnlyList<IProperty> Properties { get; }

        /// <summary>
        /// Gets all loaded relations.
        /// </summary>
        IReadOnlyList<IRelation> Relations { get; }

        /// <summary>
        /// Gets all loaded renditions.
        /// </summary>
        IReadOnlyList<IRendition> Renditions { get; }

        /// <summary>
        /// Gets a loaded property instance.
        /// </summary>
        /// <param name="name">The name.</param>
        IProperty GetProperty(string name);

        /// <summary>
        /// Gets a loaded property instance.
        /// </summary>
        /// <param name="name">The name.</param>
        T GetProperty<T>(string name) where T : class, IProperty;

        /// <summary>
        /// Gets a loaded property instance and including it if not loaded.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="loadOption">Determines how the property is retrieved if it is not loaded.</param>
        Task<IProperty> GetPropertyAsync(string name, MemberLoadOption loadOption = MemberLoadOption.LazyLoading);

        /// <summary>
        /// Gets a loaded property instance and including it if not loaded.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="loadOption">Determines how the property is retrieved if it is not loaded.</param>
        Task<T> GetPropertyAsync<T>(string name, MemberLoadOption loadOption = MemberLoadOption.LazyLoading) where T : class, IProperty;

        /// <summary>
        /// Gets the value of a loaded culture insensitive property.
        /// </summary>
        /// <param name="name">The name.</param>
        object GetPropertyValue(string name);

        /// <summary>
        /// Gets the typed value of a loaded culture insensitive property.
        /// </summary>
        /// <param name="name">The name.</param>
        T GetPropertyValue<T>(string name);

        /// <summary>
        /// Gets the value of a culture insensitive property and including it if not loaded.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="loadOption">Determines how the property is retrieved if it is not loaded.</param>
        Task<object> GetPropertyValueAsync(string name, MemberLoadOption loadOption = MemberLoadOption.LazyLoading);

        /// <summary>
        /// Gets the typed value of a typed culture insensitive property and including it if not loaded.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="loadOption">Determines how the property is retrieved if it is not loaded.</param>
        Task<T> GetPropertyValueAsync<T>(string name, MemberLoadOption loadOption = MemberLoadOption.LazyLoading);

        /// <summary>
        /// Gets the value of a loaded culture sensitive property.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="culture">The culture. If no culture or null is specified, the invariant culture will be used.</param>
        object GetPropertyValue(string name, CultureInfo culture);

        /// <summary>
        /// Gets the typed value of a typed loaded culture sensitive property.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="culture">The culture. If no culture or null is specified, the invariant culture will be used.</param>
        T GetPropertyValue<T>(string name, CultureInfo culture);

        /// <summary>
        /// Gets the typed value of a typed culture sensitive property and including it if not loaded.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="culture">The culture. If no culture or null is specified, the invariant culture will be used.</param>
        /// <param name="loadOption">Determines how the property is retrieved if it is not loaded.</param>
        Task<T> GetPropertyValueAsync<T>(string name, CultureInfo culture, MemberLoadOption loadOption = MemberLoadOption.LazyLoading);

        /// <summary>
        /// Sets the value of a property.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="value">The value.</param>
        void SetPropertyValue(string name, object value);

        /// <summary>
        /// Sets the value of a property.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="culture">The culture. If no culture or null is specified, the invariant culture will be used.</param>
        /// <param name="value">The value.</param>
        void SetPropertyValue(string name, CultureInfo culture, object value);

        /// <summary>
        /// Gets a loaded relation instance.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="role">The role.</param>
        IRelation GetRelation(string name, RelationRole? role = null);

        /// <summary>
        /// Gets a loaded relation instance.
        /// </summary>
        /// <param name="name">The name.</param>
        T GetRelation<T>(string name) where T : class, IRelation;

        /// <summary>
        /// Gets a loaded relation instance and including it if not loaded.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="role">The role.</param>
        /// <param name="loadOption">Determines how the relation is retrieved if it is not loaded.</param>
        Task<IRelation> GetRelationAsync(string name, RelationRole? role = null, MemberLoadOption loadOption = MemberLoadOption.LazyLoading);

        /// <summary>
        /// Gets a loaded relation instance and including it if not loaded.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="loadOption">Determines how the relation is retrieved if it is not loaded.</param>
        Task<T> GetRelationAsync<T>(string name, MemberLoadOption loadOption = MemberLoadOption.LazyLoading) where T : class, IRelation;

        /// <summary>
        /// Specifies whether loading properties and/or relations is supported.
        /// This is the case if the entity has been retrieved from Framework and an API for loading additional data exists.
        /// </summary>
        bool CanDoLazyLoading();

        /// <summary>
        /// Loads additional properties asynchronously.
        /// </summary>
        /// <param name="propertyLoadOption">The load option.</param>
        Task<bool> LoadPropertiesAsync(IPropertyLoadOption propertyLoadOption);

        /// <summary>
        /// Loads additional relations asynchronously.
        /// </summary>
        /// <param name="relationLoadOption">The load option.</param>
        Task<bool> LoadRelationsAsync(IRelationLoadOption relationLoadOption);

        /// <summary>
        /// Loads additional properties and relations asynchronously.
        /// </summary>
        /// <param name="propertyLoadOption">The property load option.</param>
        /// <param name="relationLoadOption">The relation load option.</param>
        Task<bool> LoadMembersAsync(IPropertyLoadOption propertyLoadOption, IRelationLoadOption relationLoadOption);

        /// <summary>
        /// Gets a loaded rendition instance.
        /// </summary>
        /// <param name="name">The name.</param>
        IRendition GetRendition(string name);

        /// <summary>
        /// Gets the entity definition.
        /// </summary>
        Task<IEntityDefinition> GetEntityDefinitionAsync();

        /// <summary>
        /// Gets the permissions
        /// </summary>
        Task<ISet<string>> GetPermissionsAsync();
    }
}
