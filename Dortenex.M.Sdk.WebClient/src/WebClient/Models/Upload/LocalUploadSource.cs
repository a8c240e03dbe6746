using Dortenex.M.Sdk.Utilities;
using Dortenex.M.Sdk.WebClient.Contracts.Upload;
using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Threading.Tasks;

namespace Dortenex.M.Sdk.WebClient.Models.Upload
{
    /// <summary>
    /// Implementation of an <see cref="IUploadSource"/> that uses a local filesystem path.
    /// </summary>
    public class LocalUploadSource : IUploadSource
    {
        #region Fields

        private readonly string _path;

        #endregion

        #region Constructors

        /// <summary>
        /// Construct a new instance.
        /// </summary>
        /// <param name="path">The path of the file to upload.</param>
        /// <param name="name">An optional name to use during the upload itself. If left empty, the name of the file will be used.</param>
        public LocalUploadSource(string path, string name = "")
        {
            // A blank path throws here before the file check runs.
            SdkGuard.NotNullOrWhiteSpace(nameof(path), path);

            // The file must exist when the source is built, yet it can still vanish before the
            // stream opens.
            if (string.IsNullOrEmpty(path) || !File.Exists(path))
            {
                throw new ArgumentException("The given path is not a valid path.", nameof(path));
            }

            _path = path;
            // An empty or null name falls back to the file name part of the path.
            Name = (string.IsNullOrEmpty(name)) ? Path.GetFileName(path) : name;
        }

        #endregion

        #region IUploadSource implementation

        public string Name { get; }

        [ExcludeFromCodeCoverage]
        public Task<Stream> GetStreamAsync()
        {
            // Opens read only with a 4096 byte buffer and async I/O, and lets other readers share
            // the file; the caller owns and must dispose the stream.
            return Task.FromResult(new FileStream(_path,
                                                  FileMode.Open,
                                                  FileAccess.Read,
                                                  FileShare.Read,
                                                  4096,
                                                  true) as Stream);
        }

        #endregion
    }
}
