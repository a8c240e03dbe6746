/*
 * Abstracts reading a single configuration value, as a string, by key.
 */
namespace GARVIVEX.ProductSync.Common.Configuration
{
    public interface IConfigurationReader
    {
        string GetConfigurationValue(string key);
    }
}
