namespace Dortenex.M.Framework.Infrastructure
{
    /// <summary>
    /// Values are spaced numbers, so their order and gaps are fixed in the stored data.
    /// </summary>
    public enum ServiceStatus
    {
        /// <summary>
        /// Zero issues
        /// </summary>
        Green = 0,

        /// <summary>
        /// Not measured yet
        /// </summary>
        Unknown = 1,

        Yellow = 3,

        Orange = 7,

        /// <summary>
        /// Service is down
        /// </summary>
        Red = 10,
    }
}
