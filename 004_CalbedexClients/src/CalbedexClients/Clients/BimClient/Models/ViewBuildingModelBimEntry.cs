/*
 * IBimBuildingModel produced by ViewBuildingModelMapper. GetBoundingVolumesForModels casts each
 * model to this type and reads MainUpload.BoundingVolume from it. BuildingId is nullable.
 */
using Calbedex.Plugins.Core.Client.Bim.Interfaces;
using System;

namespace Calbedex.Plugins.Core.Client.Bim.Models
{
    public class ViewBuildingModelBimEntry : IBimBuildingModel
    {
        public int Id { get; set; }
        public int? BuildingId { get; set; }
        public string FileName { get; set; }
        public string Name { get; set; }
        public string ExternalId { get; set; }
        public bool Surroundings { get; set; }
        public DateTime UploadDate { get; set; }
        public ViewFragment MainUpload { get; set; }
        public FileType FileType { get; set; }
    }
}
