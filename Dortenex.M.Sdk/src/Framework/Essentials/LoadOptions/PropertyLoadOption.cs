using Dortenex.M.Sdk.Utilities;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace Dortenex.M.Framework.Essentials.LoadOptions
{
    /// <summary>
    /// Offers instructions for loading properties.
    /// </summary>
    [DebuggerDisplay("{DebuggerDisplay,nq}")]
    public class PropertyLoadOption : IPropertyLoadOption
    {
        /// <summary>
        /// Each access returns a new instance, so callers can change the result freely.
        /// </summary>
        public static IPropertyLoadOption None => new PropertyLoadOption(LoadOption.None);
        public static IPropertyLoadOption All => new PropertyLoadOption(LoadOption.All);

        /// <summary>
        /// Gets or sets the load option.
        /// </summary>
        public LoadOption LoadOption { get; set; }

        /// <summary>
        /// Gets or sets the property names.
        /// </summary>
        public string[] Properties { get; set; }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string DebuggerDisplay => "{" + this.LoadOption.ToString() + "}";

        /// <summary>
        /// Initializes a new instance of <see cref="PropertyLoadOption"/>.
        /// </summary>
        public PropertyLoadOption()
        {
        }

        /// <summary>
        /// Leaves Properties null. DeepEquals treats null as different from an empty array.
        /// </summary>
        public PropertyLoadOption(LoadOption loadOption)
        {
            this.LoadOption = loadOption;
        }

        /// <summary>
        /// Initializes a new instance of <see cref="PropertyLoadOption"/>.
        /// </summary>
        /// <param name="propertyNames">
        /// The property names that needs to be loaded.
        /// </param>
        public PropertyLoadOption(IEnumerable<string> propertyNames)
        {
            // Rejects a null sequence and any null or whitespace name before the option is marked
            // Custom.
            SdkGuard.NotNullOrWhiteSpaceEach(nameof(propertyNames), propertyNames);

            this.LoadOption = LoadOption.Custom;
            Properties = propertyNames.ToArray();
        }

        public IPropertyLoadOption DeepClone()
        {
            // Copies the name array. Strings are immutable, so this makes a full independent copy.
            var result = new PropertyLoadOption
            {
                LoadOption = this.LoadOption,
                Properties = this.Properties?.ToArray()
            };

            return result;
        }

        /// <inheritdoc />
        public bool DeepEquals(IPropertyLoadOption other)
        {
            if (other == null)
            {
                return false;
            }

            if (this.LoadOption != other.LoadOption)
            {
                return false;
            }

            if ((this.Properties == null && other.Properties != null)
                || (this.Properties != null && other.Properties == null))
            {
                return false;
            }

            if (this.Properties == null && other.Properties == null)
            {
                return true;
            }

            // The comparison depends on order and case: ["a","b"] does not equal ["b","a"].
            return this.Properties.SequenceEqual(other.Properties);
        }
    }
}
