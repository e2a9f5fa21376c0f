/*
 * Plain data class describing one level: its name, external ID, optional elevation, default
 * drawing references and user type.
 */
using Newtonsoft.Json;

namespace PluginCore.RPC
{
    public class ViewLevel
    {
        public string Name { get; set; }
        public string ExternalID { get; set; }
        public double? Elevation { get; set; }
        public string DefaultDrawingName { get; set; }
        public string DefaultDrawingExternalID { get; set; }
        public LevelUserTypeEnum UserType { get; set; }
    }
}
