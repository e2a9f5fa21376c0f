/*
 * Upload outcome: base and model IDs, plus a list pairing each drawing's external ID with a
 * numeric ID.
 */
using System.Collections.Generic;

namespace Calbedex.Plugins.Core.RPC
{
    public class UploadResult
    {
        public int BuildingModelBaseID { get; set; }
        public int BuildingModelID { get; set; }
        public List<UploadResultDrawingInfo> Drawings { get; set; }
    }

    public class UploadResultDrawingInfo
    {
        public string ExternalID { get; set; }
        public int ID { get; set; }
    }
}
