/*
 * Builds an IEntityLoadConfiguration by changing one held configuration through chained calls that
 * each return the builder itself. The culture, property and relation options are each created on
 * first use if they are null. The overloads that take a LoadOption only replace the mode. The
 * overloads that take cultures, property names or relations switch the mode to Custom and add to
 * the existing list. Build hands out the held instance itself.
 */
using System.Globalization;
using Dortenex.M.Framework.Essentials.LoadOptions;
using static Dortenex.M.Framework.Essentials.LoadOptions.LoadOption;
using Dortenex.M.Framework.Utilities;
using System.Collections.Generic;
using System.Linq;

namespace Dortenex.M.Framework.Essentials.LoadConfigurations
{
    /// <inheritdoc />
    public class EntityLoadConfigurationBuilder : IEntityLoadConfigurationBuilder
    {
        /// <summary>
        /// This single configuration is changed in place by every builder method.
        /// </summary>
        private readonly IEntityLoadConfiguration _entityLoadConfiguration;

        /// <inheritdoc />
        public EntityLoadConfigurationBuilder()
        {
            this._entityLoadConfiguration = new EntityLoadConfiguration();
        }

        /// <inheritdoc />
        public EntityLoadConfigurationBuilder(IEntityLoadConfiguration entityLoadConfiguration)
        {
            // The source configuration is deep-cloned, so building on it never changes the
            // caller's instance.
            this._entityLoadConfiguration = entityLoadConfiguration.DeepClone();
        }

        /// <inheritdoc />
        public IEntityLoadConfiguration Build()
        {
            // No copy is made, so calling builder methods after Build still changes the object
            // that Build returned.
            return this._entityLoadConfiguration;
        }

        /// <inheritdoc />
        public IEntityLoadConfigurationBuilder InCulture(CultureInfo culture)
        {
            Guard.NotNull(nameof(culture), culture);

            return this.InCultures(culture);
        }

        /// <inheritdoc />
        public IEntityLoadConfigurationBuilder InCultures(LoadOption loadOption)
        {
            Guard.NotNull(nameof(loadOption), loadOption);

            // Only the mode is replaced; any Cultures list set earlier is kept on the option.
            this._entityLoadConfiguration.CultureLoadOption = this._entityLoadConfiguration.CultureLoadOption ?? new CultureLoadOption();
            this._entityLoadConfiguration.CultureLoadOption.LoadOption = loadOption;

            return this;
        }

        /// <inheritdoc />
        public IEntityLoadConfigurationBuilder InCultures(params CultureInfo[] cultures)
        {
            return InCultures((IEnumerable<CultureInfo>)cultures);
        }

        /// <inheritdoc />
        public IEntityLoadConfigurationBuilder InCultures(IEnumerable<CultureInfo> cultures)
        {
            Guard.NotNull(nameof(cultures), cultures);

            this._entityLoadConfiguration.CultureLoadOption =
                this._entityLoadConfiguration.CultureLoadOption ?? new CultureLoadOption();

            // Lists accumulate across calls. Example: InCultures(a) then InCultures(b) leaves
            // Cultures = [a, b] with mode Custom. A later InCultures(All) changes the mode but
            // keeps [a, b].
            this._entityLoadConfiguration.CultureLoadOption.LoadOption = Custom;
            // ToArray enumerates the argument at call time, so later changes to the caller's
            // sequence have no effect.
            this._entityLoadConfiguration.CultureLoadOption.Cultures =
                (this._entityLoadConfiguration.CultureLoadOption.Cultures ?? new CultureInfo[0])
                    .Concat(cultures).ToArray();

            return this;
        }

        /// <inheritdoc />
        public IEntityLoadConfigurationBuilder WithProperties(LoadOption loadOption)
        {
            Guard.NotNull(nameof(loadOption), loadOption);

            this._entityLoadConfiguration.PropertyLoadOption = this._entityLoadConfiguration.PropertyLoadOption ?? new PropertyLoadOption();
            this._entityLoadConfiguration.PropertyLoadOption.LoadOption = loadOption;

            return this;
        }

        /// <inheritdoc />
        public IEntityLoadConfigurationBuilder WithProperties(params string[] properties)
        {
            return WithProperties((IEnumerable<string>)properties);
        }

        /// <inheritdoc />
        public IEntityLoadConfigurationBuilder WithProperties(IEnumerable<string> properties)
        {
            Guard.NotNull(nameof(properties), properties);

            this._entityLoadConfiguration.PropertyLoadOption =
                this._entityLoadConfiguration.PropertyLoadOption ?? new PropertyLoadOption();

            this._entityLoadConfiguration.PropertyLoadOption.LoadOption = Custom;
            // Property names are appended, just as cultures are, and neither duplicates nor the
            // individual names are checked here.
            this._entityLoadConfiguration.PropertyLoadOption.Properties =
                (this._entityLoadConfiguration.PropertyLoadOption.Properties ?? new string[0])
                    .Concat(properties).ToArray();

            return this;
        }

        /// <inheritdoc />
        public IEntityLoadConfigurationBuilder WithProperty(string property)
        {
            // Single names must be non-empty, while the collection overloads only check the
            // collection itself.
            Guard.NotNullOrEmpty(nameof(property), property);

            return this.WithProperties(property);
        }

        /// <inheritdoc />
        public IEntityLoadConfigurationBuilder WithRelation(string relation)
        {
            // Passing a null role leaves the relation without a role.
            return WithRelation(relation, null);
        }

        /// <inheritdoc />
        public IEntityLoadConfigurationBuilder WithRelation(string relation, RelationRole? role)
        {
            Guard.NotNullOrEmpty(nameof(relation), relation);

            return WithRelations(new RelationSpecification(relation, role));
        }

        /// <inheritdoc />
        public IEntityLoadConfigurationBuilder WithRelations(LoadOption loadOption)
        {
            Guard.NotNull(nameof(loadOption), loadOption);

            this._entityLoadConfiguration.RelationLoadOption = this._entityLoadConfiguration.RelationLoadOption ?? new RelationLoadOption();
            this._entityLoadConfiguration.RelationLoadOption.LoadOption = loadOption;

            return this;
        }

        public IEntityLoadConfigurationBuilder WithRelations(IEnumerable<RelationSpecification> specs)
        {
            Guard.NotNull(nameof(specs), specs);

            this._entityLoadConfiguration.RelationLoadOption =
                this._entityLoadConfiguration.RelationLoadOption ?? new RelationLoadOption();

            this._entityLoadConfiguration.RelationLoadOption.LoadOption = Custom;
            // RelationSpecification items are added to the IRelationSpecification array through
            // array covariance in Concat.
            this._entityLoadConfiguration.RelationLoadOption.Relations =
                (this._entityLoadConfiguration.RelationLoadOption.Relations ?? new IRelationSpecification[0])
                    .Concat(specs).ToArray();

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
            return WithRelations((IEnumerable<string>)relations);
        }

        /// <inheritdoc />
        public IEntityLoadConfigurationBuilder WithRelations(IEnumerable<string> relations)
        {
            Guard.NotNull(nameof(relations), relations);

            // Each plain name becomes a RelationSpecification with no role.
            return WithRelations(relations.Select(rel => new RelationSpecification(rel, null)));
        }
    }
}
