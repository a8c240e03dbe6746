/*
 * Registers options of type T bound to a named configuration section.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Microsoft.Azure.Functions.Extensions.DependencyInjection;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;

namespace GARVIVEX.ProductSync.Common.Extensions
{
    [ExcludeFromCodeCoverage]
    public static class FunctionsHostBuilderExtensions
    {
        public static void RegisterConfigurationSection<T>(this IFunctionsHostBuilder builder,
            string sectionName) where T : class
        {
            if (sectionName == null) throw new ArgumentNullException(nameof(sectionName));

            // Binding runs when the options are first resolved, not here, and a missing section
            // leaves T with its default property values.
            builder.Services.AddOptions<T>()
                .Configure<IConfiguration>((settings, configuration) =>
                    configuration.GetSection(sectionName).Bind(settings));
        }
    }
}
