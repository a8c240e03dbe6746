namespace Dortenex.M.Sdk.WebClient.Versioning
{
    /// <summary>
    /// Outcome of comparing the client version with what the server requires.
    /// </summary>
    internal enum Compatibility
    {
        /// <summary>
        /// Version of the api and the sdk are compatible.
        /// </summary>
        Ok,

        /// <summary>
        /// Version of the sdk does not meet the minimum requirement of the api.
        /// </summary>
        SdkOld
    }
}
