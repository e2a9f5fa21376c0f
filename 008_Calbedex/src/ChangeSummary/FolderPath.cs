using System.Collections.Generic;
using System.Linq;
using Calbedex.Plugins.Core.RPC;

namespace ChangeSummary
{
    /// <summary>The path of a Box folder among the folders of its area: the names from the top folder down, joined by "/".</summary>
    internal static class FolderPath
    {
        public static string GetPath(PririLorFolder folder, IEnumerable<PririLorFolder> folders)
        {
            List<PririLorFolder> all = folders?.ToList() ?? new List<PririLorFolder>();
            List<string> names = new List<string>();
            HashSet<long> seen = new HashSet<long>();
            for (PririLorFolder current = folder; current != null && seen.Add(current.ID.ToLong());
                 current = current.ParentID.HasValue ? all.FirstOrDefault(parent => parent.ID.ToLong() == current.ParentID.Value.ToLong()) : null)
            {
                names.Insert(0, current.Name);
            }
            return string.Join("/", names);
        }
    }
}
