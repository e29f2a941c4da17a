/*
 * Contract for running the external tool and returning its standard output.
 */
using System.Threading.Tasks;

namespace ZalriLio.Versioning.Client.VsShell.Ssms.State
{
    internal interface IRgModelRunner
    {
        Task<string> Run(string arguments, string workingDirectory);
    }
}
