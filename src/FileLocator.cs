/*
 * Finds a file by trying folders in the order given and returning the first full path that exists,
 * or throwing FileNotFoundException when none does.
 */
using System.IO;
using System.IO.Abstractions;
using System.Linq;

namespace ZalriLio.Versioning.Client.VsShell.Ssms.State
{
    internal sealed class FileLocator : IFileLocator
    {
        private readonly IFileSystem _fileSystem;

        public FileLocator(IFileSystem fileSystem)
        {
            _fileSystem = fileSystem;
        }

        public string Locate(string fileName, params string[] searchFolders)
        {
            // Select is lazy, so folders after the first hit are never checked. With no folders,
            // the result is null and the throw runs.
            return searchFolders
                       .Select(folder => _fileSystem.Path.GetFullPath(_fileSystem.Path.Combine(folder, fileName)))
                       .FirstOrDefault(location => _fileSystem.File.Exists(location))
                   ?? throw new FileNotFoundException("Cannot find " + fileName);
        }
    }
}
