/*
 * Gives an entity a file model: Filename and Extension are read and written through a FileHelper
 * built over this same entity, and the class keeps no other state.
 */
using Dortenex.M.Sdk.Contracts.Base;
using Dortenex.M.Sdk.Contracts.Processing;
using Dortenex.M.Sdk.Models.Base;
using Dortenex.M.Sdk.Models.Processing;
using Dortenex.M.Sdk.WebClient;

namespace Dortenex.M.Sdk.WebClient.Models.Processing
{
    internal class File : Entity, IFile
    {
        readonly FileHelper _helper;

        public File(IExtendedMClient client, EntityConstructionArgs args) : base(client, args)
        {
            _helper = new FileHelper(this);
        }

        // Properties

        public string Filename
        {
            get { return _helper.Filename; }
            set { _helper.Filename = value; }
        }

        /// <summary>
        /// Extension has no setter here, so callers can only read the value the helper derives.
        /// </summary>
        public string Extension
        {
            get { return _helper.Extension; }
        }
    }
}
