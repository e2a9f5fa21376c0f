/*
 * IUploadResult carrying base and building model ids, plus the id assigned to each drawing's
 * external id.
 */
using Calbedex.Plugins.Core.Client.Bim.Interfaces;
using System.Collections.Generic;

namespace Calbedex.Plugins.Core.Client.Bim.Models
{
    public class UploadResultBimEntry : IUploadResult
    {
        public int BaseBuildingModelId { get; set; }
        public int BuildingModelId { get; set; }
        public List<UploadResultDrawingInfo> Drawings { get; set; }
    }
}
