/*
 * Adds the Functions app's JSON settings files and environment variables to the app configuration.
 */
using System.Diagnostics.CodeAnalysis;
using System.IO;
using Microsoft.Azure.Functions.Extensions.DependencyInjection;
using Microsoft.Extensions.Configuration;

namespace GARVIVEX.ProductSync.Common.Extensions
{
    [ExcludeFromCodeCoverage]
    public static class FunctionsConfigurationBuilderExtensions
    {
        public static void CustomizeConfigurationSources(this IFunctionsConfigurationBuilder builder)
        {
            var context = builder.GetContext();
            // Later sources override earlier ones, so environment variables beat
            // appsettings.<EnvironmentName>.json (appsettings.Development.json, say), which beats
            // local.settings.json and appsettings.json; each file is optional and is not reloaded
            // on change.
            builder.ConfigurationBuilder
                .AddJsonFile(Path.Combine(context.ApplicationRootPath, "appsettings.json"), true, false)
                .AddJsonFile(Path.Combine(context.ApplicationRootPath, "local.settings.json"), true, false)
                .AddJsonFile(
                    Path.Combine(context.ApplicationRootPath, "appsettings." + context.EnvironmentName + ".json"), true,
                    false)
                .AddEnvironmentVariables();
        }
    }
}
