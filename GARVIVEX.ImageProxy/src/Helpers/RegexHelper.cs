/*
 * Turns a URL template stored in a JSON mapping into a compiled regex that captures the product
 * number and sequence number.
 */
using System;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
using static GARVIVEX.ImageProxy.Constants;

namespace GARVIVEX.ImageProxy.Helpers
{
    public static class RegexHelper
    {
        public static Regex GetRegexPattern(JObject regexMappings, string token)
        {
            Regex productRegexPattern = null;
            // SelectToken takes a JSON path, so a key that is missing or blank makes the method
            // return null instead of a regex.
            JToken productRegexUrl = regexMappings.SelectToken(token);
            if (productRegexUrl != null && !string.IsNullOrWhiteSpace(productRegexUrl.ToString()))
            {
                productRegexPattern = new Regex(ReplaceRegexPatternWithTokens(productRegexUrl.ToString()),
                    RegexOptions.Compiled);
            }

            return productRegexPattern;
        }

        private static string ReplaceRegexPatternWithTokens(string regexUrlPattern)
        {
            if (!string.IsNullOrWhiteSpace(regexUrlPattern))
            {
                if (regexUrlPattern.Contains("/Products/", StringComparison.CurrentCultureIgnoreCase))
                {
                    regexUrlPattern = regexUrlPattern.Replace("/Products/", "", StringComparison.CurrentCultureIgnoreCase);
                }
                
                if (regexUrlPattern.Contains("."))
                {
                    // Dots are escaped before the capture groups go in, so the dots inside the
                    // inserted ".*?" patterns keep their wildcard meaning.
                    regexUrlPattern = regexUrlPattern.Replace(".", "\\.");
                }
                if (regexUrlPattern.Contains("{ProductNumber}"))
                {
                    regexUrlPattern = regexUrlPattern.Replace("{ProductNumber}",
                        $"(?<{ProductNumberCaptureGroup}>.*?)");
                }
                if (regexUrlPattern.Contains("{SequenceNumber}"))
                {
                    // A sequence number must be exactly three digits to match.
                    regexUrlPattern = regexUrlPattern.Replace("{SequenceNumber}",
                        $"(?<{SequenceNumberCaptureGroup}>\\d{{3}})");
                }
                if (regexUrlPattern.Contains("^"))
                {
                    // The caret is escaped here so that it matches a literal caret rather than
                    // anchoring the match.
                    regexUrlPattern = regexUrlPattern.Replace("^", "\\^");
                }
                // Any placeholder still left in braces becomes a lazy wildcard; the "{3}"
                // quantifier added above is left alone because it holds no letters.
                while (Regex.IsMatch(regexUrlPattern, @"{[A-Za-z-.]+}"))
                {
                    regexUrlPattern = Regex.Replace(regexUrlPattern, @"{[A-Za-z-._]+}", ".*?");
                }
            }

            return  regexUrlPattern;
        }
    }
}
