/*
 * Identifies a room by its display name and unique ID.
 */
namespace Calbedex.Plugins.Core.RPC
{
    public class ViewRoom
    {
        public string Name { get; set; }
        public string UniqueID { get; set; }
    }
}
