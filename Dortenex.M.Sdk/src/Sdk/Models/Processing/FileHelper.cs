/*
 * Wraps an IFile so its "FileName" property can be read and written as a string, and works out the
 * file's extension from that name on each read.
 */
using Dortenex.M.Sdk.Contracts.Base;
using Dortenex.M.Sdk.Contracts.Processing;
using Dortenex.M.Sdk.Utilities;

namespace Dortenex.M.Sdk.Models.Processing
{
    internal class FileHelper
    {
        private readonly IFile _file;

        public string Filename
        {
            get
            {
                return _file.GetPropertyValue<string>("FileName");
            }
            set
            {
                var property = _file.GetProperty<ICultureInsensitiveProperty>("FileName");
                property.SetValue(value);
            }
        }

        public string Extension
        {
            get
            {
                var fileName = Filename;
                if (string.IsNullOrWhiteSpace(fileName))
                {
                    return null;
                }

                // The extension starts at the last dot and keeps the dot, so "report.tar.gz" gives
                // ".gz" and "notes." gives "."; a name with no dot gives an empty string, while a
                // blank name has already returned null above.
                var indexOf = fileName.LastIndexOf('.');
                if (indexOf == -1)
                {
                    return string.Empty;
                }

                var lengthNew = fileName.Length - indexOf;
                var extension = fileName.Substring(indexOf, lengthNew);
                return extension;
            }
        }

        public FileHelper(IFile file)
        {
            _file = file;
        }
    }
}
