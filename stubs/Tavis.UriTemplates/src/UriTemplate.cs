// Stands in for the Tavis.UriTemplates package (not served here): only the members that
// the web client's TemplateExtensions calls. Expansion is done by the served Std.UriTemplate
// package; GetParameters matches a URI against the template's expressions.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace Tavis.UriTemplates
{
    public class UriTemplate
    {
        private static readonly Regex Expression = new Regex(@"\{([+#./;?&]?)([^}]*)\}");

        private readonly string _template;
        private readonly Dictionary<string, object> _parameters = new Dictionary<string, object>();

        public UriTemplate(string template)
        {
            _template = template;
        }

        public UriTemplate SetParameter(string name, object value)
        {
            _parameters[name] = value;
            return this;
        }

        public string Resolve()
        {
            return Std.UriTemplate.Expand(_template, _parameters);
        }

        /// <summary>
        /// The values of the template's variables found in <paramref name="uri"/>, none when the
        /// uri does not match the template. Query variables ({?a,b} and {&amp;a}) are read from the
        /// uri's query in any order; variables without a value are left out.
        /// </summary>
        public IDictionary<string, object> GetParameters(Uri uri)
        {
            var text = uri.OriginalString;
            var queryStart = text.IndexOf('?');
            var query = queryStart < 0 ? string.Empty : text.Substring(queryStart + 1);

            var names = new List<string>();
            var queryNames = new List<string>();
            var pattern = new StringBuilder("^");
            var last = 0;
            foreach (Match match in Expression.Matches(_template))
            {
                pattern.Append(Regex.Escape(_template.Substring(last, match.Index - last)));
                last = match.Index + match.Length;
                var op = match.Groups[1].Value;
                var variables = match.Groups[2].Value.Split(',').Select(v => v.Trim().TrimEnd('*').Split(':')[0]).ToList();
                if (op == "?" || op == "&")
                {
                    queryNames.AddRange(variables);
                    continue;
                }

                var value = op == "+" || op == "#" ? "([^?#,]*)" : "([^/?#,]*)";
                var prefix = op == "" || op == "+" ? "" : Regex.Escape(op);
                pattern.Append("(?:").Append(prefix).Append(string.Join(",", variables.Select(_ => value))).Append(")?");
                names.AddRange(variables);
            }

            pattern.Append(Regex.Escape(_template.Substring(last))).Append(@"(?:\?.*)?$");
            var result = new Dictionary<string, object>();
            var found = Regex.Match(text, pattern.ToString());
            if (!found.Success)
            {
                return result;
            }

            for (var i = 0; i < names.Count; i++)
            {
                if (found.Groups[i + 1].Success && found.Groups[i + 1].Length > 0)
                {
                    result[names[i]] = Uri.UnescapeDataString(found.Groups[i + 1].Value);
                }
            }

            foreach (var pair in query.Split('&', StringSplitOptions.RemoveEmptyEntries))
            {
                var parts = pair.Split('=', 2);
                var name = Uri.UnescapeDataString(parts[0]);
                if (queryNames.Contains(name) && parts.Length == 2)
                {
                    result[name] = Uri.UnescapeDataString(parts[1]);
                }
            }

            return result;
        }
    }
}
