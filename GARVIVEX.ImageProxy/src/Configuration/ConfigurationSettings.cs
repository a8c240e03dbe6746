/*
 * Holds settings for the content hub address, the storage for URL mapping configuration, and cache
 * duration.
 */
namespace GARVIVEX.ImageProxy.Configuration
{
    public class ConfigurationSettings
    {
        public string ContentHubUrl { get; set; }

        public string URLMappingConfigStorage { get; set; }
        public string CacheInHours { get; set; }
    }
}
