/*
 * Describes which properties to load: None, All, or a Custom list of property names. It has the
 * same mutable shape, cloning and deep comparison as CultureLoadOption.
 * LoadOptionsMapper.MapPropertyLoadOptions turns it into a plain name array.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Dortenex.M.Framework.Utilities;

namespace Dortenex.M.Framework.Essentials.LoadOptions
{
    [DebuggerDisplay("{DebuggerDisplay,nq}")]
    public class PropertyLoadOption : IPropertyLoadOption, ILoadOption
    {
        /// <summary>
        /// Each access builds a new instance, so changes to one result do not leak into later uses
        /// of the preset.
        /// </summary>
        public static IPropertyLoadOption None => new PropertyLoadOption(LoadOption.None);
        public static IPropertyLoadOption All => new PropertyLoadOption(LoadOption.All);

        public LoadOption LoadOption { get; set; } = LoadOption.None;
        public string[] Properties { get; set; }

        public PropertyLoadOption()
        {
        }

        /// <summary>
        /// This constructor is public, unlike the one in CultureLoadOption, so any mode can be set
        /// here, including Custom with Properties left null.
        /// </summary>
        public PropertyLoadOption(LoadOption loadOption)
        {
            LoadOption = loadOption;
        }

        /// <summary>
        /// Forwards to the enumerable constructor, so PropertyLoadOption("Name", "Id") gives Custom
        /// with exactly those two names after the same guard.
        /// </summary>
        public PropertyLoadOption(params string[] propertyNames) : this((IEnumerable<string>)propertyNames) { }

        public PropertyLoadOption(IEnumerable<string> propertyNames)
        {
            Guard.NotNullOrWhiteSpaceEach(nameof(propertyNames), propertyNames);

            LoadOption = LoadOption.Custom;
            Properties = propertyNames.ToArray();
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string DebuggerDisplay => $"{{{LoadOption.ToString()}}}";

        public IPropertyLoadOption DeepClone()
        {
            var cloned = new PropertyLoadOption
            {
                LoadOption = LoadOption,
                Properties = Properties?.ToArray()
            };

            return cloned;
        }

        public bool DeepEquals(IPropertyLoadOption other)
        {
            if(other == null)
            {
                return false;
            }

            if(LoadOption != other.LoadOption)
            {
                return false;
            }

            if(( Properties is null ) && !( other.Properties is null ) || !( Properties is null ) && ( other.Properties is null ))
            {
                return false;
            }

            if(Properties is null && other.Properties is null)
            {
                return true;
            }
            // Names are compared with the default string equality, which is ordinal and
            // case-sensitive, and order counts, so "Name" and "name" differ.
            return Properties.SequenceEqual(other.Properties);
        }
    }
}
