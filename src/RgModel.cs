/*
 * Gets a folder's change status by running the tool with the status argument in that folder and
 * deserializing its standard output, as JSON, into a Changes object.
 */
using System.Threading.Tasks;
using Newtonsoft.Json;
using ZalriLio.Versioning.State.Api.Dto;

namespace ZalriLio.Versioning.Client.VsShell.Ssms.State
{
    internal class RgModel : IRgModel
    {
        private readonly IRgModelRunner _rgModelRunner;

        public RgModel(IRgModelRunner rgModelRunner)
        {
            _rgModelRunner = rgModelRunner;
        }

        public async Task<Changes> Status(string projectFolderPath)
        {
            var json = await _rgModelRunner.Run("status", projectFolderPath);
            return JsonConvert.DeserializeObject<Changes>(json);
        }
    }
}
