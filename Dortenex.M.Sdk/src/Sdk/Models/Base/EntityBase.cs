using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Dortenex.M.Framework.Essentials.LoadConfigurations;
using Dortenex.M.Framework.Essentials.LoadOptions;
using Dortenex.M.Sdk.Contracts.Base;
using Dortenex.M.Sdk.Contracts.DirtyTracking;
using Dortenex.M.Sdk.Exceptions;
using Dortenex.M.Sdk.Mappers;
using Dortenex.M.Sdk.Utilities;

namespace Dortenex.M.Sdk.Models.Base
{
    /// <summary>
    /// The debugger shows "{Id:DefinitionName}", for example "{42:M.Asset}". A new entity shows an
    /// empty id, as in "{:M.Asset}".
    /// </summary>
    [DebuggerDisplay("{DebuggerDisplay,nq}")]
    public abstract class EntityBase : IEntity
    {
        private const int IdentifierMaxLength = 256;
        
        /// <summary>
        /// These two managers own the properties and relations. IsDirty, StartTracking and
        /// MarkClean combine results from both.
        /// </summary>
        private readonly PropertyManager _propertyManager;
        private readonly RelationManager _relationManager;

        private long? _id;
        private long? _createdBy;
        private long? _modifiedBy;
        private long? _lockedBy;
        private string _identifier;
        private string _definitionName;

        /// <summary>
        /// Current renditions of the entity.
        /// </summary>
        public abstract IReadOnlyList<IRendition> Renditions { get; }
        
        /// <summary>
        /// Gets a rendition. Returns null if the rendition is not present.
        /// </summary>
        /// <param name="name">Name of the rendition, mandatory.</param>
        /// <returns>Rendition.</returns>
        public abstract IRendition GetRendition(string name);

        /// <summary>
        /// Gets the permissions on this entity.
        /// </summary>
        public abstract Task<ISet<string>> GetPermissionsAsync();

        /// <summary>
        /// Set to false to not inherit security permissions from related entities.
        /// This will impact permissions you will see for this entity.
        /// This property is default set to true.
        /// </summary>
        public bool InheritsSecurity { get; set; } = true;
        /// <summary>
        /// Gets or sets value of the id, prefer using this property over members of Properties collection
        /// named as "Id".
        /// </summary>
        public long? Id
        {
            get => _id;
            set
            {
                // Null is allowed and marks the entity as new, because IsNew depends only on Id.
                // Any non-null value must be greater than zero.
                if (value != null)
                {
                    SdkGuard.GreaterThan(nameof(Id), value.Value, 0);
                }

                _id = value;
            }
        }

        /// <summary>
        /// Gets or sets the identifier for a newly created entity.
        /// You can not set this property on an existent entity.
        /// This should also not be confused with the 
        /// identification number (i.e. property named Id), or myGet's 
        /// primary key (Gcm_Entity_Id).
        /// </summary>
        public string Identifier
        {
            get => _identifier;
            set
            {
                // The value is checked before IsNew. After Id is set, the identifier can no longer
                // change, so it must be assigned while Id is still null.
                SdkGuard.NotNullOrWhiteSpace(nameof(value), value);

                if (!IsNew)
                {
                    throw new InvalidOperationException("Cannot set identifier on an existing entity.");
                }

                // The limit is inclusive, so 256 characters is accepted and 257 throws.
                if (value.Length > IdentifierMaxLength)
                {
                    throw new ArgumentException($"Identifiers have a maximum length of {IdentifierMaxLength} characters.");
                }

                _identifier = value;
            }
        }

        /// <summary>
        /// Gets a set of cultures matching the loaded properties.
        /// </summary>
        public IReadOnlyList<CultureInfo> Cultures { get; }

        /// <summary>
        /// Used by the mappers to persist this property.
        /// This have been included to model the myGet data layer correctly.
        /// DO NOT rely on this property to retrieve entity's creation date.
        /// </summary>
        public DateTime? CreatedOn { get; set; }

        /// <summary>
        /// Gets id of the final indentity accessing the entity.
        /// Setting this value has no impact at all.
        /// </summary>
        public long? CreatedBy
        {
            get => _createdBy;
            set
            {
                if (value != null)
                {
                    SdkGuard.GreaterThan(nameof(CreatedBy), value.Value, 0);
                }

                _createdBy = value;
            }
        }

        /// <summary>
        /// Used by the mappers to persist this property.
        /// This have been included to model the myGet data layer correctly.
        /// DO NOT rely on this property to retrieve entity's modification date.
        /// </summary>
        public DateTime? ModifiedOn { get; set; }

        /// <summary>
        /// Gets id of the final identity that modified this entity.
        /// Setting this value has no impact at all.
        /// </summary>
        public long? ModifiedBy
        {
            get => _modifiedBy;
            set
            {
                if (value != null)
                {
                    SdkGuard.GreaterThan(nameof(ModifiedBy), value.Value, 0);
                }

                _modifiedBy = value;
            }
        }

        /// <summary>
        /// Used by the mappers to persist this property.
        /// This have been included to model the myGet data layer correctly.
        /// DO NOT rely on this property to retrieve entity's lock date.
        /// </summary>
        public DateTime? LockedOn { get; set; }

        /// <summary>
        /// Gets id of the final identity that locked this entity.
        /// Setting this value has no impact at all.
        /// </summary>
        public long? LockedBy
        {
            get => _lockedBy;
            set
            {
                if (value != null)
                {
                    SdkGuard.GreaterThan(nameof(LockedBy), value.Value, 0);
                }

                _lockedBy = value;
            }
        }

        /// <summary>
        /// Gets or a sets a value indicating whether this entity is a root taxonomy item.
        /// </summary>
        public bool IsRootTaxonomyItem { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this entity is a path root taxonomy item.
        /// </summary>
        public bool IsPathRoot { get; set; }

        /// <summary>
        /// Used by the mappers to persist this property.
        /// This have been included to model the myGet data layer correctly.
        /// </summary>
        public bool IsSystemOwned { get; set; }

        /// <summary>
        /// This is the entity version as seen on myGet.
        /// Setting this value has no impact at all.
        /// This is used to apply optimistic lock.
        /// </summary>
        public long Version { get; set; }

        /// <summary>
        /// Gets or sets the name of the entity definition.
        /// </summary>
        public string DefinitionName
        {
            get => _definitionName;
            set
            {
                SdkGuard.NotNullOrWhiteSpace(nameof(value), value);
                
                _definitionName = value;
            }
        }

        /// <summary>
        /// Gets properties collection representing the properties of the entity.
        /// </summary>
        public IReadOnlyList<IProperty> Properties => _propertyManager.GetProperties().ToList();

        /// <summary>
        /// Gets relations collection representing the relations of the entity.
        /// </summary>
        public IReadOnlyList<IRelation> Relations => _relationManager.GetRelations().ToList();

        /// <summary>
        /// Looks only at properties that are already loaded and returns null if the name is absent.
        /// It never loads anything.
        /// </summary>
        public IProperty GetProperty(string name)
        {
            SdkGuard.NotNullOrWhiteSpace(nameof(name), name);

            return _propertyManager.GetProperty(name);
        }

        public T GetProperty<T>(string name) where T: class, IProperty
        {
            var property = GetProperty(name);

            if (property != null)
            {
                // A property that exists but has a different type throws InvalidCastException here
                // instead of returning null.
                return (T)property;
            }
            else
            {
                return null;
            }
        }

        public async Task<IProperty> GetPropertyAsync(string name, MemberLoadOption loadOption = MemberLoadOption.LazyLoading)
        {
            SdkGuard.NotNullOrWhiteSpace(nameof(name), name);

            var property = _propertyManager.GetProperty(name);

            // A lazy load happens only when the property is missing. Other load options return
            // null for missing members.
            if (property == null && loadOption == MemberLoadOption.LazyLoading)
            {
                property = await _propertyManager.LoadPropertyAsync(name).ConfigureAwait(false);
            }

            return property;
        }

        public async Task<T> GetPropertyAsync<T>(string name, MemberLoadOption loadOption = MemberLoadOption.LazyLoading) where T: class, IProperty
        {
            SdkGuard.NotNullOrWhiteSpace(nameof(name), name);

            var property = await GetPropertyAsync(name, loadOption).ConfigureAwait(false);

            if (property != null)
            {
                return (T)property;
            }
            else
            {
                return null;
            }
        }

        public object GetPropertyValue(string name)
        {
            SdkGuard.NotNullOrWhiteSpace(nameof(name), name);

            var property = GetProperty(name);

            if (property == null)
            {
                // A missing property reads as null, the same as a stored null. Use GetProperty to
                // tell the two apart.
                return null;
            }
            else if (property.IsMultiLanguage)
            {
                // Only culture-sensitive properties need a culture. Use the overload that takes a
                // CultureInfo for them.
                throw new InvalidOperationException("Culture is required for culture sensitive properties.");
            }
            else
            {
                return ((ICultureInsensitiveProperty)property).GetValue();
            }
        }

        public T GetPropertyValue<T>(string name)
        {
            SdkGuard.NotNullOrWhiteSpace(nameof(name), name);

            var value = GetPropertyValue(name);

            if (value != null)
            {
                // This is an unboxing cast, so T must be the exact stored type. A null or missing
                // value becomes default(T).
                return (T)value;
            }
            else
            {
                return default(T);
            }
        }

        public async Task<object> GetPropertyValueAsync(string name, MemberLoadOption loadOption = MemberLoadOption.LazyLoading)
        {
            SdkGuard.NotNullOrWhiteSpace(nameof(name), name);

            var property = await GetPropertyAsync(name, loadOption).ConfigureAwait(false);

            if (property == null)
            {
                return null;
            }
            else if (property.IsMultiLanguage)
            {
                throw new InvalidOperationException("Culture is required for culture sensitive properties.");
            }
            else
            {
                return ((ICultureInsensitiveProperty)property).GetValue();
            }
        }

        public async Task<T> GetPropertyValueAsync<T>(string name, MemberLoadOption loadOption = MemberLoadOption.LazyLoading)
        {
            SdkGuard.NotNullOrWhiteSpace(nameof(name), name);

            var value = await GetPropertyValueAsync(name, loadOption).ConfigureAwait(false);

            if (value != null)
            {
                return (T)value;
            }
            else
            {
                return default(T);
            }
        }

        public object GetPropertyValue(string name, CultureInfo culture)
        {
            SdkGuard.NotNullOrWhiteSpace(nameof(name), name);
            SdkGuard.NotNullOrInvariantCulture(nameof(culture), culture);

            var property = GetProperty(name);

            if (property == null)
            {
                return null;
            }
            else if (!property.IsMultiLanguage)
            {
                throw new InvalidOperationException("Culture insensitive properties do not support cultures.");
            }
            else
            {
                // The culture must be in the property's loaded set, otherwise an ArgumentException
                // comes from the property.
                return ((ICultureSensitiveProperty)property).GetValue(culture);
            }
        }

        public T GetPropertyValue<T>(string name, CultureInfo culture)
        {
            SdkGuard.NotNullOrWhiteSpace(nameof(name), name);
            SdkGuard.NotNullOrInvariantCulture(nameof(culture), culture);

            var value = GetPropertyValue(name, culture);

            if (value != null)
            {
                return (T)value;
            }
            else
            {
                return default(T);
            }
        }

        public async Task<object> GetPropertyValueAsync(string name, CultureInfo culture, MemberLoadOption loadOption = MemberLoadOption.LazyLoading)
        {
            SdkGuard.NotNullOrWhiteSpace(nameof(name), name);
            SdkGuard.NotNullOrInvariantCulture(nameof(culture), culture);

            var property = await GetPropertyAsync(name, loadOption).ConfigureAwait(false);

            if (property == null)
            {
                return null;
            }
            else if (!property.IsMultiLanguage)
            {
                throw new InvalidOperationException("Culture insensitive properties do not support cultures.");
            }
            else
            {
                return ((ICultureSensitiveProperty)property).GetValue(culture);
            }
        }

        public async Task<T> GetPropertyValueAsync<T>(string name, CultureInfo culture, MemberLoadOption loadOption = MemberLoadOption.LazyLoading)
        {
            SdkGuard.NotNullOrWhiteSpace(nameof(name), name);
            SdkGuard.NotNullOrInvariantCulture(nameof(culture), culture);

            var value = await GetPropertyValueAsync(name, culture, loadOption).ConfigureAwait(false);

            if (value != null)
            {
                return (T)value;
            }
            else
            {
                return default(T);
            }
        }

        /// <summary>
        /// Unlike the getters, this never lazy-loads. A property that is not loaded throws
        /// PropertyNotFoundException instead of returning null.
        /// </summary>
        public void SetPropertyValue(string name, object value)
        {
            SdkGuard.NotNullOrWhiteSpace(nameof(name), name);

            var property = _propertyManager.GetProperty(name);

            if (property == null)
            {
                throw new PropertyNotFoundException($"Property with name '{name}' does not exist or is not loaded.");
            }
            else if (property.IsMultiLanguage)
            {
                throw new ArgumentException("Culture is required for culture sensitive properties.");
            }
            else
            {
                ((ICultureInsensitiveProperty)property).SetValue(value);
            }
        }

        public void SetPropertyValue(string name, CultureInfo culture, object value)
        {
            SdkGuard.NotNullOrWhiteSpace(nameof(name), name);
            SdkGuard.NotNullOrInvariantCulture(nameof(culture), culture);

            var property = _propertyManager.GetProperty(name);

            if (property == null)
            {
                throw new PropertyNotFoundException($"Property with name '{name}' does not exist or is not loaded.");
            }
            else if (!property.IsMultiLanguage)
            {
                throw new ArgumentException("Culture insensitive properties do not support cultures.");
            }
            else
            {
                ((ICultureSensitiveProperty)property).SetValue(culture, value);
            }
        }

        public IRelation GetRelation(string name, RelationRole? role = null)
        {
            SdkGuard.NotNullOrWhiteSpace(nameof(name), name);

            return _relationManager.GetRelation(name, role);
        }

        public T GetRelation<T>(string name) where T: class, IRelation
        {
            SdkGuard.NotNullOrWhiteSpace(nameof(name), name);

            // The relation role comes from the requested type T, so the lookup is limited to
            // relations with that role.
            var role = _relationManager.GetRelationRole<T>();
            var relation = GetRelation(name, role);

            if (relation != null)
            {
                return (T)relation;
            }
            else
            {
                return null;
            }
        }

        public async Task<IRelation> GetRelationAsync(string name, RelationRole? role = null, MemberLoadOption loadOption = MemberLoadOption.LazyLoading)
        {
            SdkGuard.NotNullOrWhiteSpace(nameof(name), name);

            var relation = GetRelation(name, role);

            // The load is skipped when a relation is already present, even if the role given is
            // null.
            if (relation == null && loadOption == MemberLoadOption.LazyLoading)
            {
                relation = await _relationManager.LoadRelationAsync(name, role).ConfigureAwait(false);
            }

            return relation;
        }

        public async Task<T> GetRelationAsync<T>(string name, MemberLoadOption loadOption = MemberLoadOption.LazyLoading) where T: class, IRelation
        {
            SdkGuard.NotNullOrWhiteSpace(nameof(name), name);

            var role = _relationManager.GetRelationRole<T>();
            var relation = await GetRelationAsync(name, role, loadOption).ConfigureAwait(false);
            
            if (relation != null)
            {
                return (T)relation;
            }
            else
            {
                return null;
            }
        }

        public Task<IEntityDefinition> GetEntityDefinitionAsync()
        {
            // Depends on DefinitionName. Whether this hits the cache or the service is up to the
            // client.
            return Client.EntityDefinitions.GetCachedAsync(DefinitionName);
        }

        /// <summary>
        /// Gets a value indicating whether this entity can execute future lazy loading calls.
        /// The only requirement is having an instance of the myGet client, and this entity is not new
        /// and not missing an id.
        /// </summary>
        public bool CanDoLazyLoading()
        {
            // An entity with no Id is new, so this is effectively the same as Id.HasValue. Both
            // branches give the same result.
            if (IsNew)
            {
                return false;
            }
            else
            {
                return Id.HasValue;
            }
        }

        /// <summary>
        /// Load the properties with the given load option.
        /// </summary>
        public Task<bool> LoadPropertiesAsync(IPropertyLoadOption propertyLoadOption)
        {
            if (!CanDoLazyLoading())
            {
                return Task.FromResult(false);
            }

            return _propertyManager.LoadPropertiesAsync(propertyLoadOption);
        }

        /// <summary>
        /// Load the relations with the given load option.
        /// </summary>
        public Task<bool> LoadRelationsAsync(IRelationLoadOption relationLoadOption)
        {
            if (!CanDoLazyLoading())
            {
                return Task.FromResult(false);
            }

            return _relationManager.LoadRelationsAsync(relationLoadOption);
        }

        /// <summary>
        /// Load both the properties and relations according to the respective load option.
        /// </summary>
        public async Task<bool> LoadMembersAsync(IPropertyLoadOption propertyLoadOption, IRelationLoadOption relationLoadOption)
        {
            if (!CanDoLazyLoading())
            {
                return false;
            }

            // Both checks run before any request, and the service is called only when at least one
            // of them reports missing members.
            var hasProperties = _propertyManager.HasMissingProperties(propertyLoadOption);
            var hasRelations = _relationManager.HasMissingRelations(relationLoadOption);

            if (!hasProperties && !hasRelations)
            {
                return false;
            }

            // The load uses this entity's current cultures, so members come back only in those
            // cultures.
            var loadConfiguration = new EntityLoadConfiguration(Cultures.SdkCulturesToLoadOption(), propertyLoadOption, relationLoadOption);
            var entity = await Client.Entities.GetAsync(Id.Value, loadConfiguration).ConfigureAwait(false);
            
            // Only members missing here are imported, so local values that have not been saved are
            // kept.
            _propertyManager.ImportMissingProperties(entity);
            _relationManager.ImportMissingRelations(entity);
            return true;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EntityBase"/> class.
        /// </summary>
        protected EntityBase(IMClient client, EntityConstructionArgs args)
        {
            SdkGuard.NotNull(nameof(client), client);
            SdkGuard.NotNull(nameof(args), args);
            // Properties, relations and cultures must not contain null items. Renditions are not
            // checked here.
            SdkGuard.NotNullOrInvariantCultureEach(nameof(args.Cultures), args.Cultures);
            SdkGuard.NotNullEach(nameof(args.Properties), args.Properties);
            SdkGuard.NotNullEach(nameof(args.Relations), args.Relations);

            Client = client;
            // The DefinitionName setter throws if the name is null or blank, so construction fails
            // for a missing definition name.
            DefinitionName = args.DefinitionName;

            // Identifier is set before Id, while the entity still counts as new. Reversing the
            // order would make the Identifier setter throw for existing entities.
            if (args.Identifier != null)
            {
                Identifier = args.Identifier;
            }

            if (args.Id != null)
            {
                Id = args.Id;
            }

            // Takes a snapshot, so later changes to args.Cultures do not affect this entity.
            Cultures = args.Cultures.ToList();
            // Each manager gets a reference to this entity before construction finishes. The
            // managers are assigned last, after Client, Id and Cultures are already set.
            _propertyManager = new PropertyManager(args.Properties, this, client);
            _relationManager = new RelationManager(args.Relations, this, client);
        }

        protected IMClient Client { get; }

        #region IResource Members

        /// <summary>
        /// Gets a value indicating whether the entity is a result of create.
        /// </summary>
        public bool IsNew => !Id.HasValue;

        /// <summary>
        /// ToString for this model class.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string DebuggerDisplay => $"{{{Id}:{DefinitionName}}}";

        #endregion

        #region IDirtyTracking Members

        public bool IsTracking { get; private set; }

        /// <summary>
        /// While tracking is off this is always false, even if members have their own tracking
        /// turned on.
        /// </summary>
        public bool IsDirty
        {
            get
            {
                if (!IsTracking)
                {
                    return false;
                }

                var items = GetDirtyTrackingMembers();

                foreach (var item in items)
                {
                    if (item.IsDirty)
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// Members added after this call, for example through lazy loading, are not started here.
        /// </summary>
        public void StartTracking()
        {
            if (IsTracking)
            {
                return;
            }

            IsTracking = true;

            var items = GetDirtyTrackingMembers();

            foreach (var item in items)
            {
                item.StartTracking();
            }
        }

        /// <summary>
        /// Unlike StartTracking, this runs whether or not tracking is on, and each member decides
        /// what to do.
        /// </summary>
        public void MarkClean()
        {
            var items = GetDirtyTrackingMembers();

            foreach (var item in items)
            {
                item.MarkClean();
            }
        }

        /// <summary>
        /// Builds a fresh list on each call, so it covers whatever members are loaded at that
        /// moment.
        /// </summary>
        private IList<IDirtyTracking> GetDirtyTrackingMembers()
        {
            var properties = _propertyManager.GetProperties();
            var relations = _relationManager.GetRelations();

            var output = new List<IDirtyTracking>(properties.Count + relations.Count);
            output.AddRange(properties);
            output.AddRange(relations);

            return output;
        }

        #endregion
    }

    public class EntityConstructionArgs
    {
        public EntityConstructionArgs(string definitionName)
        {
            DefinitionName = definitionName;
        }

        public string DefinitionName { get; set; }

        public long? Id { get; set; }

        public string Identifier { get; set; }

        public IEnumerable<IProperty> Properties { get; set; }

        public IEnumerable<IRelation> Relations { get; set; }

        public IEnumerable<CultureInfo> Cultures { get; set; }
    
        public IEnumerable<IRendition> Renditions { get; set; }
    }
}
