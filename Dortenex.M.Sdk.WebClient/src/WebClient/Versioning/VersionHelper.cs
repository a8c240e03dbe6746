/*
 * Reads the SDK version from the file version of the assembly holding MClient. Each property
 * access returns a new Lazy, so nothing is cached between accesses.
 */
using System;
using System.Diagnostics;
using Dortenex.M.Framework.Essentials.Versioning;

namespace Dortenex.M.Sdk.WebClient.Versioning
{
    internal class VersionHelper : IVersionHelper
    {
        public Lazy<FileVersion> SdkVersion
            => new Lazy<FileVersion>(() => FileVersion.Parse(FileVersionInfo.GetVersionInfo(typeof(MClient).Assembly.Location).FileVersion));
    }
}
