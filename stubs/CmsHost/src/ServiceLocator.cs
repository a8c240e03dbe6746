// Stands in for the CMS host: its service locator, set by the host at start.
using System;

namespace Sitecore.DependencyInjection
{
    public static class ServiceLocator
    {
        public static IServiceProvider ServiceProvider { get; set; }
    }
}
