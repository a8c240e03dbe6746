using System.Collections.Generic;
using System.Globalization;
using Dortenex.M.Sdk.Contracts.Base;
using Dortenex.M.Sdk.Utilities;

namespace Dortenex.M.Sdk.Models.Base.DataSources
{
    /// <summary>
    /// Base class for all types of <see cref="IDataSourceValue" /> implementations.
    /// </summary>
    /// <seealso cref="T:Dortenex.M.Sdk.Contracts.Base.IDataSourceValue" />
    public abstract class DataSourceValueBase : IDataSourceValue
    {
        /// <summary>
        /// Gets the unique identifier that identifies this value in the data source.
        /// </summary>
        /// <value>The identifier.</value>
        public string Identifier { get; }

        /// <summary>
        /// Gets the culture aware labels of the value.
        /// </summary>
        /// <value>The labels.</value>
        /// <remarks>The keys are not allowed to contain invariant culture or neutral cultures.</remarks>
        public IDictionary<CultureInfo, string> Labels { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="DataSourceValueBase"/> class.
        /// </summary>
        /// <param name="identifier">The identifier.</param>
        protected DataSourceValueBase(string identifier)
        {
            // Checked first, so every constructor rejects a null or whitespace identifier before
            // anything else is set.
            SdkGuard.NotNullOrWhiteSpace(nameof(identifier), identifier);

            Identifier = identifier;
            // Starts with an empty label set, so Labels is never null.
            Labels = new Dictionary<CultureInfo, string>();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DataSourceValueBase" /> class.
        /// </summary>
        /// <param name="identifier">The identifier.</param>
        /// <param name="labels">The labels.</param>
        /// <remarks>
        /// Culture keys are not allowed to contain invariant culture or neutral cultures.
        /// </remarks>
        protected DataSourceValueBase(string identifier, IDictionary<CultureInfo, string> labels)
            : this(identifier)
        {
            // labels is dereferenced here without a separate null check; every key must be a
            // non-null, specific culture.
            SdkGuard.NotNullOrInvariantCultureEach(nameof(labels.Keys), labels.Keys);

            // Keeps the caller's dictionary rather than a copy, replacing the empty one set by the
            // chained constructor.
            Labels = labels;
        }
    }
}
