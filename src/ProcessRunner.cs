/*
 * Runs an external process without a window and with both streams redirected as UTF-8, passing
 * each output or error line to optional callbacks, then returns the exit code. CreateProcess
 * builds the start settings and adds the extra environment variables. RunProcess attaches the
 * handlers before Start so that no early line is missed, then blocks until the process ends.
 */
using System;
using System.Diagnostics;
using System.Text;

namespace ZalriLio.Versioning.Client.VsShell.Ssms.State
{
    internal class ProcessRunner : IProcessRunner
    {
        /// <summary>
        /// Start a process and (optionally) register callback(s) to process standard output/error streams.
        /// </summary>
        public int RunProcess(ProcessRunnerStartInfo startInfo, Action<string> onStandardOutput = null, Action<string> onStandardError = null)
        {
            using (var process = CreateProcess(startInfo))
            {
                if (onStandardOutput != null)
                {
                    process.OutputDataReceived += (sender, args) =>
                    {
                        // A null Data marks the end of the stream, so it is filtered out rather
                        // than passed to the callback.
                        if (args.Data != null)
                            onStandardOutput(args.Data);
                    };
                }
                if (onStandardError != null)
                {
                    process.ErrorDataReceived += (sender, args) =>
                    {
                        if (args.Data != null)
                            onStandardError(args.Data);
                    };
                }

                process.Start();

                // asynchronous stream readers are required to avoid deadlock
                process.BeginOutputReadLine();
                // Both streams are read even when no callback was given, because both are always
                // redirected and unread pipes could fill.
                process.BeginErrorReadLine();

                // WaitForExit without a timeout blocks the calling thread until exit. With
                // asynchronous reads, it also waits for the streams to close, so all callbacks
                // have run before ExitCode is read.
                process.WaitForExit();

                return process.ExitCode;
            }
        }

        private static Process CreateProcess(ProcessRunnerStartInfo startInfo)
        {
            var processStartInfo = new ProcessStartInfo
            {
                FileName = startInfo.FileName,
                Arguments = startInfo.Arguments,
                WorkingDirectory = startInfo.WorkingDirectory,
                RedirectStandardError = true,
                RedirectStandardOutput = true,
                UseShellExecute = false,
                CreateNoWindow = true,
                StandardErrorEncoding = Encoding.UTF8,
                StandardOutputEncoding = Encoding.UTF8
            };
            foreach (var keyValuePair in startInfo.AdditionalEnvironmentVariables)
            {
                // The indexer adds or overwrites, so an entry here replaces an inherited variable
                // of the same name.
                processStartInfo.EnvironmentVariables[keyValuePair.Key] = keyValuePair.Value;
            }

            return new Process
            {
                StartInfo = processStartInfo
            };
        }
    }
}
