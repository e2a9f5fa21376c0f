/*
 * A second IBimBuildingModel form whose bounding volume, geometry selection and package path sit
 * on the model itself rather than on a MainUpload fragment. The Cast to ViewBuildingModelBimEntry
 * in GetBoundingVolumesForModels throws for instances of this type.
 */
using Calbedex.Plugins.Core.Client.Bim.Interfaces;
using System;

namespace Calbedex.Plugins.Core.Client.Bim.Models
{
    public class ViewBuildingModelCommitFlow : IBimBuildingModel
    {
        public int Id { get; set; }
        public int? BuildingId { get; set; }
        public string FileName { get; set; }
        public UncommittedModelInfo UncommittedModelInfo { get; set; }
        public string ModelExternalId { get; set; }
        public DateTime UploadDate { get; set; }
        public string PackagePath { get; set; }
        public string GeometrySelection { get; set; }
        public string FileExternalId { get; set; }
        public string BoundingVolume { get; set; }
        public DrawingInfoCommitFlow DrawingInfo { get; set; }
    }
}
