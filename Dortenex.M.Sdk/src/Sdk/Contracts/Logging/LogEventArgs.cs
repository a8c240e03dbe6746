/*
 * Event data for one log entry: its level, message and optional exception.
 */
using System;

namespace Dortenex.M.Sdk.Contracts.Logging
{
    public class LogEventArgs : EventArgs
    {
        public LogLevel LogLevel { get; set; }

        public string Message { get; set; }

        public Exception Exception { get; set; }
    }
}
