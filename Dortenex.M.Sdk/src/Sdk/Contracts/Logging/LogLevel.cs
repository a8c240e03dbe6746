namespace Dortenex.M.Sdk.Contracts.Logging
{
    /// <summary>
    /// Represents the available log levels.
    /// </summary>
    public enum LogLevel
    {
        /// <summary>
        /// Document stages during the execution of a certain operation.
        /// Additionally verbose messages can be logged on this level.
        /// </summary>
        Debug,

        /// <summary>
        /// Messages on this level provide purely informational data.
        /// </summary>
        Info,

        /// <summary>
        /// Log information about a failure, but not serious enough to warrant an error, or if it creates unwanted verbosity on an error.
        /// </summary>
        Warn,

        /// <summary>
        /// Use this level for logging errors.
        /// </summary>
        Error
    }
}
