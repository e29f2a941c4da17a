/*
 * Contract for resolving a file name against ordered candidate folders.
 */
namespace ZalriLio.Versioning.Client.VsShell.Ssms.State
{
    internal interface IFileLocator
    {
        string Locate(string fileName, params string[] searchFolders);
    }
}
