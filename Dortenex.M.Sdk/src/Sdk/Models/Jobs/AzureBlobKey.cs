/*
 * Pairs a provider with a blob key; both values pass SdkGuard's not-null-or-whitespace check
 * before being stored and cannot be changed afterwards.
 */
using Dortenex.M.Sdk.Utilities;

namespace Dortenex.M.Sdk.Models.Jobs
{
    public class AzureBlobKey
    {
        public string Provider { get; private set; }

        public string Key { get; private set; }

        public AzureBlobKey(string provider, string key)
        {
            SdkGuard.NotNullOrWhiteSpace(nameof(provider), provider);
            SdkGuard.NotNullOrWhiteSpace(nameof(key), key);
            Provider = provider;
            Key = key;
        }

        public override string ToString()
        {
            // Provider "p1" with key "k9" gives "p1-k9".
            return $"{Provider}-{Key}";
        }
    }
}
