using System;
using System.Threading.Tasks;

namespace Dortenex.M.Sdk.Contracts.Logging
{
    /// <summary>
    /// Represents a logger.
    /// </summary>
    public interface ILogger
    {
        /// <summary>
        /// Fired when a log was created.
        /// </summary>
        event EventHandler<LogEventArgs> OnLog;

        /// <summary>
        /// Gets a flag indicating whether this level is enabled.
        /// </summary>
        bool IsDebugEnabled { get; }

        /// <summary>
        /// Gets a flag indicating whether this level is enabled.
        /// </summary>
        bool IsInfoEnabled { get; }

        /// <summary>
        /// Gets a flag indicating whether this level is enabled.
        /// </summary>
        bool IsWarnEnabled { get; }

        /// <summary>
        /// Gets a flag indicating whether this level is enabled.
        /// </summary>
        bool IsErrorEnabled { get; }

        /// <summary>
        /// Gets and sets the lower level of logs to listen to.
        /// </summary>
        LogLevel MinimumLogLevel { get; set; }

        /// <summary>
        /// Log a message that documents a stage during the execution of a certain operation or logs additionally verbose messages.
        /// </summary>
        /// <param name="message">The message that should be logged.</param>
        void Debug(string message);

        /// <summary>
        /// Log a message that documents a stage during the execution of a certain operation or logs additionally verbose messages.
        /// </summary>
        /// <param name="message">The deferred message that should be logged. This method should only be called if <see cref="IsDebugEnabled"/> is true.</param>
        void Debug(Func<string> message);

        /// <summary>
        /// Log a message that documents a stage during the execution of a certain operation or logs additionally verbose messages.
        /// </summary>
        /// <param name="message">The deferred message that should be logged. This method should only be called if <see cref="IsDebugEnabled"/> is true.</param>
        Task DebugAsync(Func<Task<string>> message);

        /// <summary>
        /// Log a message for informational purposes.
        /// </summary>
        /// <param name="message">The message that should be logged.</param>
        void Info(string message);

        /// <summary>
        /// Log a message for informational purposes.
        /// </summary>
        /// <param name="message">The deferred message that should be logged. This method should only be called if <see cref="IsInfoEnabled"/> is true.</param>
        void Info(Func<string> message);

        /// <summary>
        /// Log a message for informational purposes.
        /// </summary>
        /// <param name="message">The deferred message that should be logged. This method should only be called if <see cref="IsInfoEnabled"/> is true.</param>
        Task InfoAsync(Func<Task<string>> message);

        /// <summary>
        /// Log a message logs information about a failure, but not serious enough to warrant an error, or if it creates unwanted verbosity on an error.
        /// </summary>
        /// <param name="message">The message that should be logged.</param>
        void Warn(string message);

        /// <summary>
        /// Log a message logs information about a failure, but not serious enough to warrant an error, or if it creates unwanted verbosity on an error.
        /// </summary>
        /// <param name="message">The deferred message that should be logged. This method should only be called if <see cref="IsWarnEnabled"/> is true.</param>
        void Warn(Func<string> message);

        /// <summary>
        /// Log a message logs information about a failure, but not serious enough to warrant an error, or if it creates unwanted verbosity on an error.
        /// </summary>
        /// <param name="message">The deferred message that should be logged. This method should only be called if <see cref="IsWarnEnabled"/> is true.</param>
        Task WarnAsync(Func<Task<string>> message);

        /// <summary>
        /// Log an exception that has been thrown.
        /// </summary>
        /// <param name="exception">The exception.</param>
        void Error(Exception exception);

        /// <summary>
        /// Log an exception that has been thrown.
        /// </summary>
        /// <param name="message">The message that should be logged.</param>
        /// <param name="exception">The exception.</param>
        void Error(string message, Exception exception = null);

        /// <summary>
        /// Log an exception that has been thrown.
        /// </summary>
        /// <param name="message">The deferred message that should be logged. This method should only be called if <see cref="IsErrorEnabled"/> is true.</param>
        /// <param name="exception">The exception.</param>
        void Error(Func<string> message, Exception exception = null);

        /// <summary>
        /// Log an exception that has been thrown.
        /// </summary>
        /// <param name="message">The deferred message that should be logged. This method should only be called if <see cref="IsErrorEnabled"/> is true.</param>
        /// <param name="exception">The exception.</param>
        Task ErrorAsync(Func<Task<string>> message, Exception exception = null);
    }
}
