/*
 * Drawing details attached to a FragmentInfo through its Drawing property. It carries the same
 * fields as BuildingModel2dUpload, but names the drawing through Name and ExternalId rather than
 * DrawingName and DrawingExternalId.
 */
using Calbedex.Shared.Geometry3D;
using System;

namespace Calbedex.Plugins.Core.Client.Bim.Models
{
    public class DrawingInfoBimEntry
    {
        public string DrawingNumber { get; set; }
        public string ExternalId { get; set; }
        public string LevelExternalId { get; set; }
        public string Name { get; set; }
        public bool Mapped { get; set; }
        public double? OriginalElevation { get; set; }
        public Double3? Origin { get; set; }
        public Double3? UVec { get; set; }
        public Double3? VVec { get; set; }
        public string Discipline { get; set; }
        public string SubDiscipline { get; set; }
        public DrawingType Type { get; set; }
        public double? Scale { get; set; }
    }
}
