/*
 * Root of a mapping file: one data source URL and its operations.
 */
namespace GARVIVEX.ProductSync.Common.Models.MappingConfig
{
    public class MappingConfig
    {
        public string DataSource { get; set; }
        public OperationConfig[] Operations { get; set; }
    }
}
