/*
 * Base for entity property values. The constructor requires a non-blank name and a non-null data
 * type, and fixes whether the value is multilingual; neither can change after construction. Every
 * subclass reports the Property member kind.
 */
using System;
using System.Diagnostics;
using Dortenex.M.Sdk.Contracts.Base;
using Dortenex.M.Sdk.Utilities;

namespace Dortenex.M.Sdk.Models.Base
{
    /// <summary>
    /// A base class for all property implementations.
    /// </summary>
    [DebuggerDisplay("{DebuggerDisplay,nq}")]
    public abstract class PropertyBase : MemberBase, IProperty
    {
        public bool IsMultiLanguage { get; }

        public Type DataType { get; }

        public override MemberDefinitionType DefinitionType => MemberDefinitionType.Property;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string DebuggerDisplay => $"{{{Name}}}";

        protected PropertyBase(string name, bool isMultilingual, Type type)
        {
            // Validation runs before any assignment, so a failed guard leaves no partly built
            // property.
            SdkGuard.NotNullOrWhiteSpace(nameof(name), name);
            SdkGuard.NotNull(nameof(type), type);

            Name = name;
            IsMultiLanguage = isMultilingual;
            DataType = type;
        }

        protected abstract string GetTypeName();
    }
}
