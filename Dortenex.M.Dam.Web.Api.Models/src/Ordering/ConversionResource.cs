/*
 * Names an ordered list of conversion parameters that together make one conversion.
 */
using System.Collections.Generic;

namespace Dortenex.M.Dam.Web.Api.Models.Ordering
{
    public class ConversionResource : List<ConversionParameterResource>
    {
    }
}
