/*
 * Level as read back from the service, listed in CalbedexLevelMapping.Levels. Unlike LevelInfo,
 * its Elevation may be null.
 */
namespace Calbedex.Plugins.Core.Client.Bim.Models
{
    public class ViewLevel
    {
        public string Name { get; set; }
        public string ExternalId { get; set; }
        public double? Elevation { get; set; }
        public string DefaultDrawingName { get; set; }
        public string DefaultDrawingExternalId { get; set; }
        public LevelUserType UserType { get; set; }
    }
}
