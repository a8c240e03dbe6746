namespace Dortenex.M.Framework.Essentials.Versioning
{
    public class AssemblyInfo
    {
        public string Name { get; set; }
        public string FileVersion { get; set; }
    }
}
