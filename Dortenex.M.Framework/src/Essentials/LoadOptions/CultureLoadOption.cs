/*
 * Describes which cultures to load: either one of the preset modes None, Default or All, or a
 * Custom list of cultures given as CultureInfo objects or as culture names. Instances are mutable.
 * DeepClone gives a copy with its own array, and DeepEquals compares the mode and the culture
 * list. LoadOptionsMapper.MapCultureLoadOptionsAsync turns an instance into the concrete array of
 * cultures.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using Dortenex.M.Framework.Utilities;

namespace Dortenex.M.Framework.Essentials.LoadOptions
{
    [DebuggerDisplay("{DebuggerDisplay,nq}")]
    public class CultureLoadOption : ICultureLoadOption, ILoadOption
    {
        /// <summary>
        /// Each access to None, Default or All builds a new instance, so setting LoadOption or
        /// Cultures on one result never changes what the next access returns.
        /// </summary>
        public static ICultureLoadOption None => new CultureLoadOption(LoadOption.None);
        public static ICultureLoadOption Default => new CultureLoadOption(LoadOption.Default);
        public static ICultureLoadOption All => new CultureLoadOption(LoadOption.All);

        public LoadOption LoadOption { get; set; } = LoadOption.None;
        /// <summary>
        /// Only the two list constructors fill this, and they also set LoadOption to Custom; the
        /// presets leave it null.
        /// </summary>
        public CultureInfo[] Cultures { get; set; }

        public CultureLoadOption()
        {
        }

        private CultureLoadOption(LoadOption loadOption)
        {
            LoadOption = loadOption;
        }

        public CultureLoadOption(IEnumerable<CultureInfo> cultures)
        {
            Guard.NotNullOrInvariantCultureEach(nameof(cultures), cultures);

            LoadOption = LoadOption.Custom;
            Cultures = cultures.ToArray();
        }

        public CultureLoadOption(IEnumerable<string> cultures)
        {
            Guard.NotNullEach(nameof(cultures), cultures);

            LoadOption = LoadOption.Custom;
            // Each name goes through CultureInfo.GetCultureInfo, which throws for a name it does
            // not recognize, so one bad name fails the whole constructor.
            Cultures = cultures.Select(x => CultureInfo.GetCultureInfo(x)).ToArray();
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string DebuggerDisplay => $"{{{LoadOption.ToString()}}}";

        public ICultureLoadOption DeepClone()
        {
            var cloned = new CultureLoadOption
            {
                LoadOption = LoadOption,
                Cultures = Cultures?.ToArray()
            };

            return cloned;
        }

        public bool DeepEquals(ICultureLoadOption other)
        {
            if(other == null)
            {
                return false;
            }

            if(LoadOption != other.LoadOption)
            {
                return false;
            }

            // If exactly one side is null the options differ. If both are null they are equal,
            // since LoadOption already matched.
            if(( Cultures is null ) && !( other.Cultures is null ) || !( Cultures is null ) && ( other.Cultures is null ))
            {
                return false;
            }

            if(Cultures is null && other.Cultures is null)
            {
                return true;
            }

            // Order counts here: a list of en then de does not equal a list of de then en.
            return Cultures.SequenceEqual(other.Cultures);
        }
    }
}
