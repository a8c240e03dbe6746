/*
 * Builds and runs the Functions worker host. Its services feed ImageProxy's constructor: GraphQL
 * client options bound from the GraphQLClient section, ConfigurationSettings bound from the whole
 * configuration root, a GraphQLClientFactory and the default IHttpClientFactory.
 */
using GARVIVEX.ImageProxy.Configuration;
using GARVIVEX.ImageProxy.Factories;
using GARVIVEX.ImageProxy.Factories.Interfaces;
using GARVIVEX.ImageProxy.Helpers;
using GARVIVEX.ImageProxy.Models;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;

namespace GARVIVEX.ImageProxy
{
    public class Program
    {
        public static void Main()
        {
            var host = CreateHostBuilder().Build();

            host.Run();
        }

        public static IHostBuilder CreateHostBuilder()
        {
            return new HostBuilder()
                .ConfigureFunctionsWorkerDefaults()
                .ConfigureServices(s =>
                {
                    s.AddOptions<GraphQLClientOptions>()
                        .Configure<Microsoft.Extensions.Configuration.IConfiguration>((settings, configuration) =>
                        {
                            configuration.GetSection("GraphQLClient").Bind(settings);
                        });
                    s.AddOptions<ConfigurationSettings>()
                        .Configure<Microsoft.Extensions.Configuration.IConfiguration>((settings, configuration) =>
                        {
                            // Binding the root means settings such as CacheInHours, ContentHubUrl
                            // and URLMappingConfigStorage are read as top-level keys.
                            configuration.Bind(settings);
                        });
                    // Registered as a singleton, so one factory serves every request.
                    s.AddSingleton<IGraphQLClientFactory, GraphQLClientFactory>();
                    s.AddHttpClient();
                });
        }
    }
}
