/*
 * Holds the settings for one process launch, fixed at construction, and requires a working
 * directory that is not null, empty or whitespace.
 */
using System;
using System.Collections.Generic;

namespace ZalriLio.Versioning.Client.VsShell.Ssms.State
{
    internal class ProcessRunnerStartInfo
    {
        public ProcessRunnerStartInfo(string fileName, string arguments, string workingDirectory,
            IReadOnlyDictionary<string, string> additionalEnvironmentVariables)
        {
            // Only the working directory is checked. The file name, arguments and environment
            // dictionary are stored as given.
            if (string.IsNullOrWhiteSpace(workingDirectory))
                throw new ArgumentException("workingDirectory");

            FileName = fileName;
            Arguments = arguments;
            WorkingDirectory = workingDirectory;
            AdditionalEnvironmentVariables = additionalEnvironmentVariables;
        }

        /// <summary>
        /// Supplies an empty environment dictionary, so ProcessRunner's loop over it adds nothing.
        /// </summary>
        public ProcessRunnerStartInfo(string fileName, string arguments, string workingDirectory)
            : this(fileName, arguments, workingDirectory, new Dictionary<string, string>())
        {
        }

        public string FileName { get; }
        public string Arguments { get; }
        public string WorkingDirectory { get; }
        public IReadOnlyDictionary<string, string> AdditionalEnvironmentVariables { get; }
    }
}
