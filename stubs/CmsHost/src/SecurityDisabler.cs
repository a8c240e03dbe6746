// Stands in for the CMS host: while a disabler is alive on this thread, item writes skip the rights check.
using System;

namespace Sitecore.SecurityModel
{
    public sealed class SecurityDisabler : IDisposable
    {
        [ThreadStatic] private static int _depth;

        public SecurityDisabler() => _depth++;

        public static bool IsActive => _depth > 0;

        public void Dispose() => _depth--;
    }
}
