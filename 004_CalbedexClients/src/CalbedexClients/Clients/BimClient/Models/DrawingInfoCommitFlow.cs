/*
 * Drawing name, number and external id, held by ViewBuildingModelCommitFlow.DrawingInfo.
 */
using static Calbedex.Plugins.Core.Client.Bim.GeneratedClients.CadPluginsClient;

namespace Calbedex.Plugins.Core.Client.Bim.Models
{
    public class DrawingInfoCommitFlow
    {
        public string DrawingName { get; set; }
        public string DrawingNumber { get; set; }
        public string DrawingExternalId { get; set; }
    }
}
