/*
 * Contract for running a process to exit, passing output lines to callbacks.
 */
using System;

namespace ZalriLio.Versioning.Client.VsShell.Ssms.State
{
    internal interface IProcessRunner
    {
        int RunProcess(ProcessRunnerStartInfo startInfo, Action<string> onStandardOutput = null, Action<string> onStandardError = null);
    }
}
