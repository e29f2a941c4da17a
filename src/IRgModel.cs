/*
 * Contract for fetching a project folder's change status as a DTO.
 */
using System.Threading.Tasks;
using ZalriLio.Versioning.State.Api.Dto;

namespace ZalriLio.Versioning.Client.VsShell.Ssms.State
{
    public interface IRgModel
    {
        Task<Changes> Status(string projectFolderPath);
    }
}
