/*
 * Checks id arguments and throws when they are invalid, covering a nullable single id, a sequence
 * of ids, and a sequence that may hold at most one id. Each method returns quietly on valid input;
 * otherwise it throws an exception naming the parameter.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace Dortenex.M.Sdk.Models
{
    [DebuggerStepThrough]
    internal static class SdkGuard
    {
        public static void ValidId(string parameterName, long? id)
        {
            // A null id passes, and only zero or negative values throw: null and 5 pass, 0 throws.
            if (id.HasValue && id.Value <= 0)
            {
                var message = $"Argument '{parameterName}' must be a strictly positive id (if not null).";
                throw new ArgumentOutOfRangeException(parameterName, message);
            }
        }

        public static void ValidIds(string parameterName, IEnumerable<long> ids)
        {
            if (ids == null)
            {
                var message = $"Argument '{parameterName}' cannot be null.";
                throw new ArgumentNullException(parameterName, message);
            }

            // The check stops at the first non-positive id; an empty sequence passes.
            foreach (var id in ids)
            {
                if (id <= 0)
                {
                    var message = $"Value ({id}) must be strictly positive.";
                    throw new ArgumentOutOfRangeException(parameterName, message);
                }
            }
        }

        public static void NotNullMaxOneId(string parameterName, IEnumerable<long> ids)
        {
            if (ids == null)
            {
                var message = $"Argument '{parameterName}' cannot be null.";
                throw new ArgumentNullException(parameterName, message);
            }

            // An empty sequence counts as no id and passes.
            if (!ids.Any())
            {
                return;
            }

            // Any, Count and First each enumerate ids again. For example, {5} passes, {5,7} throws
            // ArgumentException and {-1} throws ArgumentOutOfRangeException.
            if (ids.Count() > 1)
            {
                var message = $"Argument '{parameterName}' should not have more than one id.";
                throw new ArgumentException(message, parameterName);
            }

            if (ids.First() <= 0)
            {
                var message = $"Argument '{parameterName}' must have a strictly positive id.";
                throw new ArgumentOutOfRangeException(parameterName, message);
            }
        }
    }
}
