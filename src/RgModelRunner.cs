/*
 * Locates the executable beside the running assembly's parent folder and runs it on a task,
 * gathering its standard output into one string. GetRgModelExePath resolves the path first, so a
 * missing executable faults the returned task with FileNotFoundException before any process
 * starts. Standard error has no callback, so it is read and dropped.
 */
using System.IO.Abstractions;
using System.Text;
using System.Threading.Tasks;

namespace ZalriLio.Versioning.Client.VsShell.Ssms.State
{
    internal class RgModelRunner : IRgModelRunner
    {
        private const string RgModelExe = "rg-model.exe";

        private readonly IFileSystem _fileSystem;
        private readonly IAssemblyLocator _assemblyLocator;
        private readonly IFileLocator _fileLocator;
        private readonly IProcessRunner _processRunner;

        public RgModelRunner(IFileSystem fileSystem, IAssemblyLocator assemblyLocator, IFileLocator fileLocator, IProcessRunner processRunner)
        {
            _fileSystem = fileSystem;
            _assemblyLocator = assemblyLocator;
            _fileLocator = fileLocator;
            _processRunner = processRunner;
        }

        public async Task<string> Run(string arguments, string workingDirectory)
        {
            var rgModelExe = GetRgModelExePath();

            var rgStandardOut = new StringBuilder();

            // StartNew moves the blocking RunProcess off the caller's thread. The exit code is
            // discarded, so a non-zero exit still returns whatever output was gathered.
            await new TaskFactory().StartNew(() => _processRunner.RunProcess(
                new ProcessRunnerStartInfo(rgModelExe, arguments, workingDirectory),
                output => rgStandardOut.Append(output)));

            // Lines are appended without separators, so output of several lines arrives as one
            // joined string.
            return rgStandardOut.ToString();
        }

        private string GetRgModelExePath()
        {
            var assemblyDirectory = _assemblyLocator.GetCurrentDirectory();
            var pathCombiner = _fileSystem.Path;
            // For example, with the assembly in C:\x\bin, the candidates are C:\x\State and then
            // the second sibling folder on the next line, tried in that order.
            var stateDirectory = pathCombiner.GetFullPath(pathCombiner.Combine(assemblyDirectory, "..", "State"));
            var legacyStateDirectory = pathCombiner.GetFullPath(pathCombiner.Combine(assemblyDirectory, "..", "SqlChangeAutomationState"));
            return _fileLocator.Locate(RgModelExe, stateDirectory, legacyStateDirectory);
        }
    }
}
