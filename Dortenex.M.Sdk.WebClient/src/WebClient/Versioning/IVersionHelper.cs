/*
 * Exposes the SDK's own version lazily, computed on the first read of Value.
 */
using System;

using Dortenex.M.Framework.Essentials.Versioning;

namespace Dortenex.M.Sdk.WebClient.Versioning
{
    internal interface IVersionHelper
    {
        Lazy<FileVersion> SdkVersion { get; }
    }
}
