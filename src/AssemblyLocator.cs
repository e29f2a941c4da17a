/*
 * Reports the folder holding the running assembly's file, with the path handled through the
 * injected file-system abstraction.
 */
using System.IO.Abstractions;
using System.Reflection;

namespace ZalriLio.Versioning.Client.VsShell.Ssms.State
{
    internal sealed class AssemblyLocator : IAssemblyLocator
    {
        private readonly IFileSystem _fileSystem;

        public AssemblyLocator(IFileSystem fileSystem)
        {
            _fileSystem = fileSystem;
        }

        public string GetCurrentDirectory()
        {
            // Location is the full path of the assembly file, and GetDirectoryName removes the
            // file name.
            return _fileSystem.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
        }
    }
}
