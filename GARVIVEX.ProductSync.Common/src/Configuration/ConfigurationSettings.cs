/*
 * Defines one configuration key, built with nameof to read
 * "ConfigurationSettings:DefaultSeparator".
 */
namespace GARVIVEX.ProductSync.Common.Configuration
{
    public static class ConfigurationSettings
    {
        public const string DefaultSeparator = nameof(ConfigurationSettings) + ":" + nameof(DefaultSeparator);
    }
}
