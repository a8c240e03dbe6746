/*
 * Runs an async operation again after each exception of type T, logging every failure and waiting
 * between attempts until it succeeds or the attempt limit is reached.
 */
using System;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;

namespace GARVIVEX.ImageProxy.Helpers
{
    public static class RetryHelper
    {
        public static async Task RetryOnException<T>(ILogger logger, int times, TimeSpan delayBetweenFailures, Func<Task> operation) where T : Exception
        {
            var attempts = 0;
            do
            {
                try
                {
                    attempts++;
                    await operation();
                    break; // Sucess.
                }
                catch (T ex)
                {
                    logger.LogError(ex, ex.Message);

                    // With a limit of 3, the operation runs at most three times with two delays,
                    // and the third failure is rethrown.
                    if (attempts == times) // Last attempt
                    {
                        logger.LogError(ex, "RetryOnException faild...");
                        throw;
                    }
                    await Task.Delay(delayBetweenFailures);
                }
            } while (true);
        }
    }
}
