using System.Collections.Generic;

namespace ZalriLio.Versioning.State.Api.Dto
{
    /// <summary>
    /// A project folder's pending changes as the bundled tool reports them: the paths of the
    /// added, modified and deleted files.
    /// </summary>
    public class Changes
    {
        public IList<string> Added { get; set; }
        public IList<string> Modified { get; set; }
        public IList<string> Deleted { get; set; }
    }
}
