/*
 * Implements ILogger's level filtering for subclasses: each public Debug, Info, Warn or Error call
 * first checks the matching enabled flag, then raises OnLog and finally hands the message to the
 * subclass's abstract writer. Message factories, sync or async, are invoked only when the level is
 * enabled, so costly strings are not built for filtered output. Subclasses supply the writing
 * methods and may override MinimumLogLevel.
 */
using System;
using System.Threading.Tasks;
using Dortenex.M.Sdk.Contracts.Logging;

namespace Dortenex.M.Sdk.Models.Logging
{
    public abstract class LoggerBase : ILogger
    {
        /// <summary>
        /// Defaults to Info; it is virtual so a subclass can pin the level, as NullLogger does.
        /// </summary>
        public virtual LogLevel MinimumLogLevel { get; set; } = LogLevel.Info;

        /// <summary>
        /// A level is enabled when MinimumLogLevel compares at or below it, so all four flags
        /// depend on the numeric order of LogLevel's members.
        /// </summary>
        public bool IsDebugEnabled => (MinimumLogLevel <= LogLevel.Debug);

        public bool IsInfoEnabled => (MinimumLogLevel <= LogLevel.Info);

        public bool IsWarnEnabled => (MinimumLogLevel <= LogLevel.Warn);

        public bool IsErrorEnabled => (MinimumLogLevel <= LogLevel.Error);

        #region Debug

        public void Debug(string message)
        {
            if (IsDebugEnabled)
            {
                HandleDebugMessage(message);
            }
        }

        /// <summary>
        /// The factory is called only after the check passes, so nothing is computed for filtered
        /// debug messages.
        /// </summary>
        public void Debug(Func<string> message)
        {
            if (IsDebugEnabled)
            {
                HandleDebugMessage(message());
            }
        }

        public async Task DebugAsync(Func<Task<string>> message)
        {
            if (IsDebugEnabled)
            {
                // ConfigureAwait(false) lets the write continue on a thread-pool thread rather
                // than the caller's context, so subclass writers must not rely on that context.
                var msg = await message().ConfigureAwait(false);
                HandleDebugMessage(msg);
            }
        }

        #endregion

        #region Info

        public void Info(string message)
        {
            if (IsInfoEnabled)
            {
                HandleInfoMessage(message);
            }
        }

        public void Info(Func<string> message)
        {
            if (IsInfoEnabled)
            {
                HandleInfoMessage(message());
            }
        }

        public async Task InfoAsync(Func<Task<string>> message)
        {
            if (IsInfoEnabled)
            {
                var msg = await message().ConfigureAwait(false);
                HandleInfoMessage(msg);
            }
        }

        #endregion

        #region Warn

        public void Warn(string message)
        {
            if (IsWarnEnabled)
            {
                HandleWarnMessage(message);
            }
        }

        public void Warn(Func<string> message)
        {
            if (IsWarnEnabled)
            {
                HandleWarnMessage(message());
            }
        }

        public async Task WarnAsync(Func<Task<string>> message)
        {
            if (IsWarnEnabled)
            {
                var msg = await message().ConfigureAwait(false);
                HandleWarnMessage(msg);
            }
        }

        #endregion

        #region Error

        public void Error(string message, Exception exception = null)
        {
            if (IsErrorEnabled)
            {
                HandleErrorMessage(message, exception);
            }
        }

        /// <summary>
        /// Passes a null message, so the event and the writer see only the exception.
        /// </summary>
        public void Error(Exception exception)
        {
            if (IsErrorEnabled)
            {
                HandleErrorMessage(null, exception);
            }
        }

        public void Error(Func<string> message, Exception exception = null)
        {
            if (IsErrorEnabled)
            {
                HandleErrorMessage(message(), exception);
            }
        }

        public async Task ErrorAsync(Func<Task<string>> message, Exception exception = null)
        {
            if (IsErrorEnabled)
            {
                var msg = await message().ConfigureAwait(false);
                HandleErrorMessage(msg, exception);
            }
        }

        #endregion

        protected abstract void LogDebug(string message);

        protected abstract void LogInfo(string message);

        protected abstract void LogWarn(string message);

        protected abstract void LogError(string message, Exception exception = null);

        protected abstract void LogError(Exception exception);

        /// <summary>
        /// OnLog subscribers run first, synchronously on the logging thread; an exception thrown by
        /// a subscriber stops the subclass write.
        /// </summary>
        private void HandleDebugMessage(string message)
        {
            FireLogEvent(LogLevel.Debug, message);
            LogDebug(message);
        }

        private void HandleInfoMessage(string message)
        {
            FireLogEvent(LogLevel.Info, message);
            LogInfo(message);
        }

        private void HandleWarnMessage(string message)
        {
            FireLogEvent(LogLevel.Warn, message);
            LogWarn(message);
        }

        /// <summary>
        /// The exception-less call resolves to the two-argument LogError with its null default,
        /// because a string cannot bind to the Exception overload; both branches therefore reach
        /// the same override.
        /// </summary>
        private void HandleErrorMessage(string message, Exception exception = null)
        {
            FireLogEvent(LogLevel.Error, message, exception);

            if (exception == null)
            {
                LogError(message);
                return;
            }

            LogError(message, exception);
        }

        private void FireLogEvent(LogLevel logLevel, string message, Exception exception = null)
        {
            var logEventArgs = new LogEventArgs
            {
                LogLevel = logLevel,
                Message = message,
                Exception = exception
            };

            // The null-conditional skips the call when nobody has subscribed.
            OnLog?.Invoke(this, logEventArgs);
        }

        public event EventHandler<LogEventArgs> OnLog;
    }
}
