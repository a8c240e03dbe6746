/*
 * Translation values for one key and culture; with no attributes, the serializer's default naming
 * applies.
 */
using System.Collections.Generic;

namespace Dortenex.M.Base.Web.Api.Models
{
    public class TranslationResource
    {

        public string Key { get; set; }

        public string Culture { get; set; }

        public Dictionary<string, string> Values { get; set; }
    }
}
