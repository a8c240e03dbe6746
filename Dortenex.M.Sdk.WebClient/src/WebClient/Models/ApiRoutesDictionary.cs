using Dortenex.M.Base.Web.Api.Models;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Dortenex.M.Sdk.WebClient.Models
{
    /// <summary>
    /// Dictionary with all the url routes, contained by the <see cref="IApiInfo"/>.
    /// </summary>
    public class ApiRoutesDictionary : ReadOnlyDictionary<string, Link>
    {
        /// <summary>
        /// The base class wraps the given dictionary without copying it, so later changes to that
        /// source stay visible here.
        /// </summary>
        public ApiRoutesDictionary(IDictionary<string, Link> api)
            : base(api)
        {
        }
    }
}
