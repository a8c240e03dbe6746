/*
 * Converts load options into the values that loading code works with. It copies the three options
 * between the entity and query configuration types, and it maps the property and relation options
 * to arrays of names. It also resolves the culture option to CultureInfo objects, asking an
 * ICultureLoader for the All and Default modes. For property and relation options, None and
 * unknown modes give an empty array and All gives null, so callers must treat null and empty
 * differently.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Dortenex.M.Framework.Essentials.LoadConfigurations;
using Dortenex.M.Framework.Essentials.LoadOptions;
using Dortenex.M.Framework.Utilities;

namespace Dortenex.M.Framework.Essentials.Mappers
{
    public static class LoadOptionsMapper
    {
        /// <summary>
        /// Filled on the first call with LoadOption.Default and reused after that for every call,
        /// whatever loader is passed; every caller gets this same array instance.
        /// </summary>
        private static System.Globalization.CultureInfo[] defaultCultureArr;

        public static EntityLoadConfiguration ToEntityLoadConfiguration(IQueryLoadConfiguration configuration)
        {
            // A null configuration maps to null, not to an empty configuration.
            if (configuration == null)
            {
                return null;
            }

            return new EntityLoadConfiguration(
                configuration.CultureLoadOption,
                configuration.PropertyLoadOption,
                configuration.RelationLoadOption);
        }

        public static QueryLoadConfiguration ToQueryLoadConfiguration(IEntityLoadConfiguration configuration)
        {
            if (configuration == null)
            {
                return null;
            }

            return new QueryLoadConfiguration(
                configuration.CultureLoadOption,
                configuration.PropertyLoadOption,
                configuration.RelationLoadOption);
        }

        public static string[] MapPropertyLoadOptions(IPropertyLoadOption options)
        {
            if (options == null)
            {
                return Array.Empty<string>();
            }
            // All maps to null, while None, a missing options object and any unlisted mode all map
            // to an empty array.
            return options.LoadOption switch
            {
                LoadOption.None => Array.Empty<string>(),
                LoadOption.All => null,
                LoadOption.Custom => options.Properties == null ? Array.Empty<string>() : options.Properties.ToArray(),
                _ => Array.Empty<string>()
            };
        }

        public static string[] MapRelationLoadOptions(IRelationLoadOption options)
        {
            if (options == null)
            {
                return Array.Empty<string>();
            }
            return options.LoadOption switch
            {
                LoadOption.None => Array.Empty<string>(),
                LoadOption.All => null,
                LoadOption.Custom => options.Relations == null ? Array.Empty<string>() : options.Relations.Select(x => x.Name).ToArray(),
                _ => Array.Empty<string>()
            };
        }

        public static async Task<System.Globalization.CultureInfo[]> MapCultureLoadOptionsAsync(ICultureLoadOption options, ICultureLoader loader)
        {
            if (options == null)
            {
                return Array.Empty<System.Globalization.CultureInfo>();
            }

            System.Globalization.CultureInfo[] cultureInfoArr;
            switch (options.LoadOption)
            {
                case LoadOption.All:
                    // The loader is required only for All and Default; None and Custom never touch
                    // it, so a null loader is accepted there.
                    Guard.NotNull(nameof(loader), loader);
                    cultureInfoArr = await loader.GetAllCulturesCachedAsync().ConfigureAwait(continueOnCapturedContext: false);
                    break;
                case LoadOption.Default:
                    Guard.NotNull(nameof(loader), loader);
                    // Only the first Default call reaches the loader; later calls return the
                    // cached array.
                    if (defaultCultureArr == null)
                    {
                        System.Globalization.CultureInfo defaultCultureInfo = await loader.GetDefaultCultureCachedAsync().ConfigureAwait(continueOnCapturedContext: false);
                        defaultCultureArr = new System.Globalization.CultureInfo[1]
                        {
                            defaultCultureInfo
                        };
                    }
                    // This is the shared static array, so writing into the returned array changes
                    // what every later Default call returns.
                    cultureInfoArr = defaultCultureArr;
                    break;
                case LoadOption.Custom:
                    if (options.Cultures == null)
                    {
                        cultureInfoArr = Array.Empty<System.Globalization.CultureInfo>();
                        break;
                    }
                    // Custom returns a copy of the option's cultures, unlike the shared Default
                    // array.
                    cultureInfoArr = options.Cultures.ToArray();
                    break;
                default:
                    cultureInfoArr = Array.Empty<System.Globalization.CultureInfo>();
                    break;
            }

            return cultureInfoArr;
        }
    }
}
