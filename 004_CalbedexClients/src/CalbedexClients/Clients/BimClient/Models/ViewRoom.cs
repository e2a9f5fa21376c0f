/*
 * Carries a room's name and unique identifier as plain settable properties.
 */
namespace Calbedex.Plugins.Core.Client.Bim.Models
{
    public class ViewRoom
    {
        public string Name { get; set; }
        public string UniqueId { get; set; }
    }
}
