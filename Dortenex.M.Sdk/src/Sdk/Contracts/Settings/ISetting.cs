using Newtonsoft.Json.Linq;
using Dortenex.M.Sdk.Contracts.Base;
using System.Globalization;

namespace Dortenex.M.Sdk.Contracts.Settings
{
    /// <summary>
    /// Internal setting entity. Value is meant to satisfy Schema, and Schema has only a getter, so
    /// callers cannot replace it through this contract.
    /// </summary>
    internal interface ISetting : IEntity
    {
        /// <summary>
        /// Gets or sets the unique name.
        /// </summary>
        string Name { get; set; }

        /// <summary>
        /// Gets the labels associated with the <see cref="ISetting"/>.
        /// </summary>
        string GetLabel(CultureInfo culture);

        /// <summary>
        /// Sets the label associated with the <see cref="ISetting"/>.
        /// </summary>
        void SetLabel(string label, CultureInfo culture);

        /// <summary>
        /// Gets or sets the <see cref="JToken"/>  value of the <see cref="ISetting"/>.
        /// This can be <see cref="JArray"/> or <see cref="JObject"/> of values corresponding to the <paramref name="Schema"/> provided.
        /// </summary>
        JToken Value { get; set; }

        /// <summary>
        /// <see cref="JObject"/> schema of the <see cref="ISetting"/> that specifies the rules that <paramref name="Value"/> must satisfy.
        /// </summary>
        JObject Schema { get; }
    }
}
