/*
 * Thin wrapper over IConfiguration that returns the raw string for a key such as "Section:Key", or
 * null when that key is not set.
 */
using Microsoft.Extensions.Configuration;

namespace GARVIVEX.ProductSync.Common.Configuration
{
    public class ConfigurationReader : IConfigurationReader
    {
        private readonly IConfiguration configuration;

        public ConfigurationReader(IConfiguration configuration)
        {
            this.configuration = configuration;
        }

        public string GetConfigurationValue(string key)
        {
            return configuration[key];
        }
    }
}
