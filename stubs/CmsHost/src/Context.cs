// Stands in for the CMS host: the request context (its database; null when the host has none).
namespace Sitecore
{
    public static class Context
    {
        public static Data.Database Database { get; set; }
    }
}
