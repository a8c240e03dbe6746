namespace Sitecore.Connector.CMP
{
    /// <summary>
    /// The connector's settings, registered with the host's services.
    /// </summary>
    public class CmpSettings
    {
        /// <summary>
        /// Sliding expiry, in minutes, of the tags cached by the taxonomy provider.
        /// </summary>
        public int CachedItemTaxonomyProviderExpirationTime { get; set; }
    }
}
