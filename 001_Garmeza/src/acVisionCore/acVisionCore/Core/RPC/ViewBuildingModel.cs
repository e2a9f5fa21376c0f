/*
 * Describes one building model by its IDs, name, external ID, surroundings flag and main upload
 * fragment. FileName, UploadedDate and FileType are marked optional for serialization.
 */
using System;
using System.Runtime.Serialization;

namespace Calbedex.Plugins.Core.RPC
{
    public class ViewBuildingModel
    {
        public int ID { get; set; }
        public int BuildingID { get; set; }

        public string Name { get; set; }

        public string ExternalID { get; set; }
        public bool Surroundings { get; set; }

        [DataMember(IsRequired = false)]
        public string FileName { get; set; }
        [DataMember(IsRequired = false)]
        public DateTime? UploadedDate { get; set; }

        public ViewFragment MainUpload { get; set; }

        [DataMember(IsRequired = false)]
        public FileTypeEnum FileType { get; set; }
    }
}
