/*
 * Turns a name into its GraphQL field form by lowercasing only the first character, so
 * "ProductNumber" becomes "productNumber"; null or empty input is returned unchanged.
 */
using System;

namespace GARVIVEX.ImageProxy.Helpers
{
    public static class GraphQlHelper
    {
        public static string GetGraphQlProductFieldName(string name)
        {
            if (!string.IsNullOrEmpty(name))
            {
                name = name[..1].ToLower() + name[1..];
            }

            return name;
        }
    }
}
