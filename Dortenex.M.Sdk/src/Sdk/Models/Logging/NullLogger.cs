/*
 * Discards output: every writer is empty, and MinimumLogLevel reads as Error whatever is assigned
 * through the base setter, though OnLog still fires for calls that pass the filter.
 */
using System;

namespace Dortenex.M.Sdk.Models.Logging
{
    public class NullLogger : LoggerBase
    {
        public override Contracts.Logging.LogLevel MinimumLogLevel => Contracts.Logging.LogLevel.Error;

        protected override void LogDebug(string message)
        {
        }

        protected override void LogError(Exception exception)
        {
        }

        protected override void LogError(string message, Exception exception)
        {
        }

        protected override void LogInfo(string message)
        {
        }

        protected override void LogWarn(string message)
        {
        }
    }
}
