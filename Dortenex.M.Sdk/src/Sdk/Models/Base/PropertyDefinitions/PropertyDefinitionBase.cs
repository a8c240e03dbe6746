using System;
using System.Diagnostics;
using Dortenex.M.Sdk.Contracts.Base;

namespace Dortenex.M.Sdk.Models.Base.PropertyDefinitions
{
    /// <summary>
    /// Base implementation for all implementations of an <see cref="IPropertyDefinition"/>.
    /// </summary>
    /// <seealso cref="MemberDefinitionBase" />
    /// <seealso cref="IPropertyDefinition" />
    [DebuggerDisplay("{" + nameof(DebuggerDisplay) + ",nq}")]
    public abstract class PropertyDefinitionBase : MemberDefinitionBase, IPropertyDefinition
    {
        /// <summary>
        /// Gets the type that represents this <see cref="IPropertyDefinition"/>.
        /// </summary>
        /// <value>The data type.</value>
        public abstract Type DataType { get; }

        /// <summary>
        /// Gets the type that represents the definition of this member like property/role etc.
        /// </summary>
        /// <value>The definition type.</value>
        public override MemberDefinitionType DefinitionType => MemberDefinitionType.Property;

        /// <summary>
        /// Gets or sets a value indicating whether [indexed].
        /// </summary>
        /// <value><c>true</c> if [indexed]; otherwise, <c>false</c>.</value>
        public bool Indexed { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [is mandatory].
        /// </summary>
        /// <value><c>true</c> if [is mandatory]; otherwise, <c>false</c>.</value>
        public bool IsMandatory { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [is multi language].
        /// </summary>
        /// <value><c>true</c> if [is multi language]; otherwise, <c>false</c>.</value>
        public bool IsMultiLanguage { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [is multi value].
        /// </summary>
        /// <value><c>true</c> if [is multi value]; otherwise, <c>false</c>.</value>
        public bool IsMultiValue { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [is unique].
        /// </summary>
        /// <value><c>true</c> if [is unique]; otherwise, <c>false</c>.</value>
        public bool IsUnique { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [boost].
        /// </summary>
        /// <value><c>true</c> if [boost]; otherwise, <c>false</c>.</value>
        public bool Boost { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [included in content].
        /// </summary>
        /// <value><c>true</c> if [included in content]; otherwise, <c>false</c>.</value>
        public bool IncludedInContent { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [included in completion].
        /// </summary>
        /// <value><c>true</c> if [included in completion]; otherwise, <c>false</c>.</value>
        public bool IncludedInCompletion { get; set; }

        /// <summary>
        /// Gets the debugger display value for the current <see cref="PropertyDefinitionBase"/>.
        /// </summary>
        /// <value>The debugger display value for the current <see cref="PropertyDefinitionBase"/>.</value>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string DebuggerDisplay => $"{{{Name}.{DefinitionType}}}";
    }
}
