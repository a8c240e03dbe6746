/*
 * Reports version details of the assembly that contains this code, and the file versions of the
 * DLLs beside it. The assembly, its parsed file version and its product version are each computed
 * once, on first use, through Lazy fields. The two version fields depend on the assembly field, so
 * the first version request also resolves the assembly.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;

namespace Dortenex.M.Framework.Essentials.Versioning
{
    public class VersionHelper: IVersionHelper
    {
        private readonly Lazy<Assembly> _executingAssembly;
        private readonly Lazy<FileVersion> _assemblyVersion;
        private readonly Lazy<string> _productVersion;

        public VersionHelper()
        {
            // Lazy without arguments is thread-safe by default, so concurrent first calls run each
            // fetch only once.
            _executingAssembly = new Lazy<Assembly>(() => FetchExecutingAssembly());
            _assemblyVersion = new Lazy<FileVersion>(() => FetchMFileVersion());
            _productVersion = new Lazy<string>(() => FetchMProductVersion());
        }

        public FileVersion GetMFileVersion()
        {
            return _assemblyVersion.Value;
        }

        public string GetMProductVersion()
        {
            return _productVersion.Value;
        }

        public IList<AssemblyInfo> GetAssemblyVersions()
        {
            // CodeBase is a URI string; the directory part is taken from it and turned into a
            // local file system path.
            var executingAssemblyPath = new Uri(Path.GetDirectoryName(_executingAssembly.Value.CodeBase)).LocalPath;
            var directoryInfo = new DirectoryInfo(executingAssemblyPath);
            // Only the top-level directory is searched, not its subdirectories.
            var files = directoryInfo.GetFiles("*.dll");

            var result = new List<AssemblyInfo>(files.Length);

            foreach(var file in files)
            {
                var versionInfo = FileVersionInfo.GetVersionInfo(file.FullName);

                var assemblyInfo = new AssemblyInfo
                {
                    Name = file.Name,
                    FileVersion = versionInfo.FileVersion,
                };

                result.Add(assemblyInfo);
            }

            return result;
        }

        private Assembly FetchExecutingAssembly()
        {
            return Assembly.GetExecutingAssembly();
        }

        private FileVersion FetchMFileVersion()
        {
            // This uses Location, the loaded file path, while GetAssemblyVersions takes its
            // directory from CodeBase.
            var versionInfo = FileVersionInfo.GetVersionInfo(_executingAssembly.Value.Location);
            return FileVersion.Parse(versionInfo.FileVersion);
        }

        private string FetchMProductVersion()
        {
            return FileVersionInfo.GetVersionInfo(_executingAssembly.Value.Location).ProductVersion;
        }
    }
}
