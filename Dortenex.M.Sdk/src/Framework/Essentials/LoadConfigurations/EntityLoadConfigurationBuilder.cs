/*
 * Builds an entity load configuration step by step: each fluent call edits one configuration
 * object held by the builder and returns the builder, so calls can be chained in any order.
 * Culture, property and relation options follow one pattern: a sub-option is created on first use,
 * a LoadOption overload replaces only its mode, and a list overload sets the mode to Custom and
 * appends to any entries already present. Single-item and params overloads all lead into the
 * IEnumerable overloads, where the appending happens.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using Dortenex.M.Framework.Essentials.LoadOptions;
using Dortenex.M.Sdk.Utilities;

namespace Dortenex.M.Framework.Essentials.LoadConfigurations
{
    /// <summary>
    /// Base/Generic fluent interface for constructing of <see cref="IEntityLoadConfiguration"/> instances.
    /// The build instance is never null.
    /// </summary>
    public class EntityLoadConfigurationBuilder : IEntityLoadConfigurationBuilder
    {
        /// <summary>
        /// Set once in a constructor and then changed in place by every In and With call.
        /// </summary>
        private readonly IEntityLoadConfiguration _entityLoadConfiguration;

        /// <summary>
        /// Create a new builder.
        /// </summary>
        public EntityLoadConfigurationBuilder()
        {
            _entityLoadConfiguration = new EntityLoadConfiguration();
        }

        /// <summary>
        /// Create an instance from an existing configuration.
        /// </summary>
        /// <param name="entityLoadConfiguration"> </param>
        public EntityLoadConfigurationBuilder(IEntityLoadConfiguration entityLoadConfiguration)
        {
            // Later calls edit the object DeepClone returns, and Build hands out that same object.
            _entityLoadConfiguration = entityLoadConfiguration.DeepClone();
        }

        /// <summary>
        /// Constructs the configuration with the currently set options.
        /// </summary>
        /// <returns></returns>
        public IEntityLoadConfiguration Build()
        {
            // No copy is made, so repeated Build calls return the same object and further builder
            // calls keep changing it.
            return _entityLoadConfiguration;
        }

        /// <inheritdoc />
        public IEntityLoadConfigurationBuilder InCulture(CultureInfo culture)
        {
            SdkGuard.NotNull(nameof(culture), culture);
            // Goes through the list overload, so the culture is appended to earlier ones and the
            // mode becomes Custom.
            return InCultures(new [] { culture });
        }

        /// <inheritdoc />
        public IEntityLoadConfigurationBuilder InCultures(LoadOption loadOption)
        {
            SdkGuard.NotNull(nameof(loadOption), loadOption);
            // The ?? keeps an existing culture option, so setting a mode here does not drop
            // cultures already listed.
            _entityLoadConfiguration.CultureLoadOption = _entityLoadConfiguration.CultureLoadOption ?? new CultureLoadOption();
            _entityLoadConfiguration.CultureLoadOption.LoadOption = loadOption;
            return this;
        }

        /// <inheritdoc />
        public IEntityLoadConfigurationBuilder InCultures(params CultureInfo[] cultures)
        {
            // The cast picks the IEnumerable overload; without it the array would bind to this
            // params method again and recurse forever.
            return InCultures((IEnumerable<CultureInfo>)cultures);
        }

        /// <inheritdoc />
        public IEntityLoadConfigurationBuilder InCultures(IEnumerable<CultureInfo> cultures)
        {
            SdkGuard.NotNull(nameof(cultures), cultures);
            _entityLoadConfiguration.CultureLoadOption = _entityLoadConfiguration.CultureLoadOption ?? new CultureLoadOption();
            _entityLoadConfiguration.CultureLoadOption.LoadOption = LoadOption.Custom;
            // Appends without removing duplicates: InCulture(en) then InCultures(fr, en) leaves
            // [en, fr, en]; a missing list counts as empty.
            _entityLoadConfiguration.CultureLoadOption.Cultures = (_entityLoadConfiguration.CultureLoadOption.Cultures ?? Array.Empty<CultureInfo>()).Concat(cultures).ToArray();
            return this;
        }

        /// <inheritdoc />
        public IEntityLoadConfigurationBuilder WithProperties(LoadOption loadOption)
        {
            SdkGuard.NotNull(nameof(loadOption), loadOption);
            _entityLoadConfiguration.PropertyLoadOption = _entityLoadConfiguration.PropertyLoadOption ?? new PropertyLoadOption();
            _entityLoadConfiguration.PropertyLoadOption.LoadOption = loadOption;
            return this;
        }

        /// <inheritdoc />
        public IEntityLoadConfigurationBuilder WithProperties(params string[] properties)
        {
            // Cast for the same reason as the params culture overload: to reach the IEnumerable
            // version instead of calling itself.
            return WithProperties((IEnumerable<string>)properties);
        }

        /// <inheritdoc />
        public IEntityLoadConfigurationBuilder WithProperties(IEnumerable<string> properties)
        {
            SdkGuard.NotNull(nameof(properties), properties);
            _entityLoadConfiguration.PropertyLoadOption = _entityLoadConfiguration.PropertyLoadOption ?? new PropertyLoadOption();
            _entityLoadConfiguration.PropertyLoadOption.LoadOption = LoadOption.Custom;
            // New names go after earlier ones, e.g. WithProperty("a") then WithProperties("b")
            // gives [a, b]; only the sequence is null-checked, not its items.
            _entityLoadConfiguration.PropertyLoadOption.Properties = (_entityLoadConfiguration.PropertyLoadOption.Properties ?? Array.Empty<string>()).Concat(properties).ToArray();
            return this;
        }

        /// <inheritdoc />
        public IEntityLoadConfigurationBuilder WithProperty(string property)
        {
            SdkGuard.NotNullOrWhiteSpace(nameof(property), property);
            // A single string binds to the params string[] overload, which appends it.
            return WithProperties(property);
        }

        /// <inheritdoc />
        public IEntityLoadConfigurationBuilder WithRelation(string relation)
        {
            return WithRelation(relation, null);
        }

        /// <inheritdoc />
        public IEntityLoadConfigurationBuilder WithRelation(string relation, RelationRole? role)
        {
            SdkGuard.NotNullOrWhiteSpace(nameof(relation), relation);
            // Wrapped in a one-element array so it takes the same append path as lists of
            // specifications.
            return WithRelations(new[] { new RelationSpecification(relation, role) });
        }

        /// <inheritdoc />
        public IEntityLoadConfigurationBuilder WithRelations(LoadOption loadOption)
        {
            SdkGuard.NotNull(nameof(loadOption), loadOption);
            _entityLoadConfiguration.RelationLoadOption = _entityLoadConfiguration.RelationLoadOption ?? new RelationLoadOption();
            // Only the mode changes; any relations already listed stay in place.
            _entityLoadConfiguration.RelationLoadOption.LoadOption = loadOption;
            return this;
        }

        /// <inheritdoc />
        public IEntityLoadConfigurationBuilder WithRelations(IEnumerable<RelationSpecification> specs)
        {
            SdkGuard.NotNull(nameof(specs), specs);
            _entityLoadConfiguration.RelationLoadOption = _entityLoadConfiguration.RelationLoadOption ?? new RelationLoadOption();
            _entityLoadConfiguration.RelationLoadOption.LoadOption = LoadOption.Custom;
            // Same append rule as for cultures and properties; specs are added in the order given.
            _entityLoadConfiguration.RelationLoadOption.Relations = (_entityLoadConfiguration.RelationLoadOption.Relations ?? Array.Empty<RelationSpecification>()).Concat(specs).ToArray();
            return this;
        }

        /// <inheritdoc />
        public IEntityLoadConfigurationBuilder WithRelations(params RelationSpecification[] specs)
        {
            return WithRelations((IEnumerable<RelationSpecification>)specs);
        }

        /// <inheritdoc />
        public IEntityLoadConfigurationBuilder WithRelations(params string[] relations)
        {
            return WithRelations((IEnumerable<string>) relations);
        }

        /// <inheritdoc />
        public IEntityLoadConfigurationBuilder WithRelations(IEnumerable<string> relations)
        {
            SdkGuard.NotNull(nameof(relations), relations);
            // Each name becomes a specification with no role, and unlike WithRelation the names
            // are not checked for white space. ToArray in the called overload runs the lazy
            // Select.
            return WithRelations(relations.Select(rel => new RelationSpecification(rel, null)));
        }
    }
}
