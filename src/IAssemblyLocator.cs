/*
 * Contract for finding the directory of the running assembly.
 */
namespace ZalriLio.Versioning.Client.VsShell.Ssms.State
{
    public interface IAssemblyLocator
    {
        string GetCurrentDirectory();
    }
}
