/*
 * Runs the taxonomy provider against the in-memory host, using the tag names given on the command
 * line. It starts the host and then creates the provider. It then runs CreateTags, GetTag,
 * GetChildren of the tag repository item and GetParent one after another, printing every tag it
 * gets back through Print.
 */
using System;
using System.Linq;
using Sitecore.Connector.CMP.TaxonomyProvider;
using Sitecore.ContentTagging.Core.Models;
using Sitecore.ContentTagging.Core.Providers;

namespace TaxonomyProviderExample
{
    /// <summary>Starts the host, creates the provider as the host does and calls each of its jobs with the tag names given.</summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            // With no names given, it prints the usage line and exits with 1 without starting the
            // host, since GetParent below needs args[0].
            if (args.Length == 0)
            {
                Console.Error.WriteLine("usage: TaxonomyProvider <tag name>...");
                return 1;
            }

            // The repository item returned here is what GetChildren is asked about, so its ID is
            // printed as the parent.
            var repository = Host.Start();
            ITaxonomyProvider provider = new CachedItemTaxonomyProvider();

            Console.WriteLine("CreateTags:");
            foreach (var tag in provider.CreateTags(args.Select(name => new TagData { TagName = name })))
            {
                Print(tag);
            }

            Console.WriteLine("GetTag:");
            foreach (var name in args)
            {
                Print(provider.GetTag(name));
            }

            Console.WriteLine($"GetChildren of the tag repository {repository.ID}:");
            foreach (var child in provider.GetChildren(repository.ID.ToString()))
            {
                Print(child);
            }

            Console.WriteLine("GetParent of the first tag:");
            Print(provider.GetParent(provider.GetTag(args[0]).ID));
            return 0;
        }

        /// <summary>
        /// A null tag prints as "  (none)"; any other tag prints as its ID, name and provider ID in
        /// brackets.
        /// </summary>
        private static void Print(Tag tag) =>
            Console.WriteLine(tag == null ? "  (none)" : $"  {tag.ID}  {tag.TagName}  [{tag.TaxonomyProviderId}]");
    }
}
