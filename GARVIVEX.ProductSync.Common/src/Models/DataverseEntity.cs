/*
 * One raw Dataverse row paired with its configured entity type and operation, as passed to the
 * mapping service.
 */
using Newtonsoft.Json.Linq;

namespace GARVIVEX.ProductSync.Common.Models
{
    public class DataverseEntity
    {
        public string Type { get; set; }
        public string Operation { get; set; }
        public JObject Properties { get; set; }
    }
}
