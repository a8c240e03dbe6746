/*
 * Writes each log call to standard output as one line, optionally prefixed with a local timestamp
 * and level, with any exception appended after a newline.
 */
using System;

namespace Dortenex.M.Sdk.Models.Logging
{
    public class ConsoleLogger : LoggerBase
    {
        /// <summary>
        ///     A flag indicating the application should use templating for log messages.
        /// </summary>
        public bool UseTemplate { get; set; }

        /// <summary>
        /// Templating is on by default; set UseTemplate to false to print the bare message.
        /// </summary>
        public ConsoleLogger()
        {
            UseTemplate = true;
        }

        protected override void LogDebug(string message)
        {
            Console.WriteLine(GenerateMessage("Debug", message));
        }

        protected override void LogError(Exception exception)
        {
            Console.WriteLine(GenerateMessage("Error", exception: exception));
        }

        protected override void LogError(string message, Exception exception)
        {
            Console.WriteLine(GenerateMessage("Error", message, exception));
        }

        protected override void LogInfo(string message)
        {
            Console.WriteLine(GenerateMessage("Info", message));
        }

        protected override void LogWarn(string message)
        {
            Console.WriteLine(GenerateMessage("Warn", message));
        }

        /// <summary>
        /// With templating, Info("hello") prints "&lt;local time&gt; | Info | hello"; without it,
        /// only "hello". With templating off and a null message, the text begins at the newline
        /// before the exception, or is null when there is no exception.
        /// </summary>
        private string GenerateMessage(string level, string message = null, Exception exception = null)
        {
            string msg;
            if (UseTemplate)
            {
                msg = $"{DateTime.Now:G} | {level}";

                if (message != null)
                {
                    msg += $" | {message}";
                }
            }
            else
            {
                msg = message;
            }

            if (exception != null)
            {
                msg += "\nException: " + exception;
            }

            return msg;
        }
    }
}
