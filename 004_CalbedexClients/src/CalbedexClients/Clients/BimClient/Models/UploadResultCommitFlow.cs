/*
 * A second IUploadResult form. It carries both model ids and the building model's external id, but
 * no drawing list.
 */
using static Calbedex.Plugins.Core.Client.Bim.GeneratedClients.CadPluginsClient;
using Calbedex.Plugins.Core.Client.Bim.Interfaces;

namespace Calbedex.Plugins.Core.Client.Bim.Models
{
    public class UploadResultCommitFlow : IUploadResult
    {
        public int BuildingModelId { get; set; }
        public int BaseBuildingModelId { get; set; }
        public string BuildingModelExternalId { get; set; }
    }
}
