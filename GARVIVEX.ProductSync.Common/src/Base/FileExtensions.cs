/*
 * Builds a path from the base directory, folder and relative file path and returns that file's
 * whole text, throwing IOException if the base directory is null or the file is missing.
 */
using System.IO;

namespace GARVIVEX.ProductSync.Common.Base
{
    public static class FileExtensions
    {
        public static string ReadJsonString(string jsonFilePath, string baseDir, string baseFolderDir)
        {
            if (baseDir == null) throw new IOException("Base directory not found");

            var absFilePath = Path.Combine(baseDir, baseFolderDir, jsonFilePath);
            if (!File.Exists(absFilePath)) throw new IOException("Test data file " + jsonFilePath + " not found");

            return File.ReadAllText(absFilePath);
        }
    }
}
