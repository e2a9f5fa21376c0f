/*
 * Describes one 2d drawing for Upload2d, which throws NotSupportedException in BimEntryService. It
 * holds the upload file details in UploadInfo plus drawing identity and placement. Origin, UVec,
 * VVec, OriginalElevation and Scale are nullable and may each be absent.
 */
using Calbedex.Shared.Geometry3D;
using System;

namespace Calbedex.Plugins.Core.Client.Bim.Models
{
    public class BuildingModel2dUpload
    {
        public UploadInfo UploadInfo { get; set; }
        public DrawingType Type { get; set; }
        public string DrawingName { get; set; }
        public string DrawingNumber { get; set; }
        public string DrawingExternalId { get; set; }
        public string LevelExternalId { get; set; }
        public string Discipline { get; set; }
        public string SubDiscipline { get; set; }
        public bool Mapped { get; set; }
        public Double3? Origin { get; set; }
        public Double3? UVec { get; set; }
        public Double3? VVec { get; set; }
        public double? OriginalElevation { get; set; }
        public double? Scale { get; set; }
    }
}
