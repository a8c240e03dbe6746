using Dortenex.M.Sdk.Utilities;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;

namespace Dortenex.M.Framework.Essentials.LoadOptions
{
    /// <summary>
    /// Offers instructions for loading cultures.
    /// </summary>
    [DebuggerDisplay("{DebuggerDisplay,nq}")]
    public class CultureLoadOption : ICultureLoadOption
    {
        /// <summary>
        /// Each access builds a new instance, so changing one returned option never affects another
        /// caller.
        /// </summary>
        public static ICultureLoadOption None => new CultureLoadOption(LoadOption.None);
        public static ICultureLoadOption Default => new CultureLoadOption(LoadOption.Default);
        public static ICultureLoadOption All => new CultureLoadOption(LoadOption.All);

        /// <summary>
        /// Gets or sets the load option.
        /// </summary>
        public LoadOption LoadOption { get; set; }

        /// <summary>
        /// Gets or sets the cultures.
        /// </summary>
        public CultureInfo[] Cultures { get; set; }

        /// <summary>
        /// Keeps debugger views short by showing only the load option, such as {Custom}, and not
        /// the culture list.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string DebuggerDisplay => "{" + this.LoadOption.ToString() + "}";

        /// <summary>
        /// Initializes a new instance of <see cref="CultureLoadOption"/>.
        /// </summary>
        public CultureLoadOption()
        {
        }

        /// <summary>
        /// Initializes a new instance of <see cref="CultureLoadOption"/>.
        /// </summary>
        /// <param name="loadOption">
        /// The <see cref="LoadOption"/> instance.
        /// </param>
        private CultureLoadOption(LoadOption loadOption)
        {
            this.LoadOption = loadOption;
        }

        /// <summary>
        /// Initializes a new instance of <see cref="CultureLoadOption"/>.
        /// </summary>
        /// <param name="cultures">
        /// The cultures that needs to be loaded.
        /// </param>
        public CultureLoadOption(IEnumerable<CultureInfo> cultures)
        {
            // Rejects a null sequence and each null or invariant culture before the instance is
            // marked Custom.
            SdkGuard.NotNullOrInvariantCultureEach(nameof(cultures), cultures);

            this.LoadOption = LoadOption.Custom;
            Cultures = cultures.ToArray();
        }

        /// <summary>
        /// Initializes a new instance of <see cref="CultureLoadOption"/>.
        /// </summary>
        /// <param name="cultures">
        /// The cultures that needs to be loaded.
        /// </param>
        public CultureLoadOption(IEnumerable<string> cultures)
        {
            SdkGuard.NotNullEach(nameof(cultures), cultures);

            this.LoadOption = LoadOption.Custom;
            // Names are resolved with CultureInfo.GetCultureInfo, so an unknown name throws
            // CultureNotFoundException here rather than later.
            Cultures = cultures.Select(x => CultureInfo.GetCultureInfo(x)).ToArray();
        }

        /// <inheritdoc />
        public ICultureLoadOption DeepClone()
        {
            // Copies the array but shares the CultureInfo objects, so replacing an element in the
            // clone leaves the source unchanged.
            var result = new CultureLoadOption
            {
                LoadOption = this.LoadOption,
                Cultures = this.Cultures?.ToArray()
            };

            return result;
        }

        /// <inheritdoc />
        public bool DeepEquals(ICultureLoadOption other)
        {
            if (other == null)
            {
                return false;
            }

            if (this.LoadOption != other.LoadOption)
            {
                return false;
            }

            // A null list and an empty list count as different, so this option only equals another
            // when both lists are null or both are set.
            if ((this.Cultures == null && other.Cultures != null)
                || (this.Cultures != null && other.Cultures == null))
            {
                return false;
            }

            if (this.Cultures == null && other.Cultures == null)
            {
                return true;
            }

            // The comparison depends on order: [en, fr] does not equal [fr, en].
            return this.Cultures.SequenceEqual(other.Cultures);
        }
    }
}
