/*
 * One level in Upload's levels list, each converted by LevelInfoMapper.MapToBimEntry.
 */
namespace Calbedex.Plugins.Core.Client.Bim.Models
{
    public class LevelInfo
    {
        public string ExternalId { get; set; }
        public string Name { get; set; }
        public double Elevation { get; set; }
        public bool Has3D { get; set; }
        public string DefaultDrawingExternalId { get; set; }
        public LevelUserType UserType { get; set; }
    }
}
