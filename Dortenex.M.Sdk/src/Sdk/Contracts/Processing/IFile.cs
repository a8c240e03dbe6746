/*
 * Internal entity contract that adds a settable file name and a read-only extension.
 */
using Dortenex.M.Sdk.Contracts.Base;

namespace Dortenex.M.Sdk.Contracts.Processing
{
    internal interface IFile : IEntity
    {
        string Filename { get; set; }

        string Extension { get; }
    }
}
