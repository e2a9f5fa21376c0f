using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calbedex.Plugins.Core.RPC
{
    public class AppAABB
    {
        public double XMin { get; set; }
        public double XMax { get; set; }
        public double YMin { get; set; }
        public double YMax { get; set; }
        public double ZMin { get; set; }
        public double ZMax { get; set; }
    }

    public class DrawingInfo
    {
        /// <summary>
        /// ID of the drawing instance
        /// </summary>
        public string ExternalID { get; set; }
        /// <summary>
        /// ID of the level on which the drawing instance is placed
        /// </summary>
        public string LevelExternalID { get; set; }
        /// <summary>
        /// Name of the drawing
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// Number of the drawing
        /// </summary>
        public string DrawingNumber { get; set; }
        /// <summary>
        /// A flag denoting if a Layout file has been loaded to the correct drawing
        /// </summary>
        public bool Mapped { get; set; }
        /// <summary>
        /// The original elevation
        /// </summary>
        public double? OriginalElevation { get; set; }
        /// <summary>
        /// Drawing 3D origin in viewer world coordinates.
        /// If null, 3D origin is unavailable or unmapped (Model origin has no drawing representation)
        /// </summary>
        public DrawingInfoVec3 Origin { get; set; }
        /// <summary>
        /// Drawing 3D u-vector in world coordinates.
        /// </summary>
        public DrawingInfoVec3 UVec { get; set; }
        /// <summary>
        /// Drawing 3D v-vector in world coordinates.
        /// </summary>
        public DrawingInfoVec3 VVec { get; set; }
        /// <summary>
        /// Drawing discipline, when supported (null if not supported)
        /// </summary>
        public string Discipline { get; set; }
        /// <summary>
        /// Drawing subdiscipline, when supported (null if not supported)
        /// </summary>
        public string SubDiscipline { get; set; }
        /// <summary>
        /// Drawing type. Should correspond to the drawing viewtype.
        /// </summary>
        public DrawingTypeEnum Type { get; set; }

        /// <summary>
        /// Drawing scale, when supported (if not supported, scale may contain any value)
        /// </summary>
        [DataMember(IsRequired = false)]
        public double? Scale { get; set; }
    }

    /// <summary>
    /// DrawingInfoVec3 may be used to represent origin points, UVectors and VVectors.
    /// </summary>
    public class DrawingInfoVec3
    {
        public double X { get; set; }
        public double Y { get; set; }
        public double Z { get; set; }
    }

    public class DrawingModelData
    {
        /// <summary>
        /// Class including building model data (e.g. materials, objects, external ID information)
        /// </summary>
        public ViewBuildingModel BuildingModel { get; set; }
        /// <summary>
        /// The ID of the fragment (page) currently being opened on the client.
        /// </summary>
        public string FragmentExternalID { get; set; }
    }

    public class DrawingExportSettings
    {
        /// <summary>
        /// Class including building model data (e.g. materials, objects, external ID information)
        /// </summary>
        public ViewBuildingModel BuildingModel { get; set; }
        /// <summary>
        /// List of sheet fragments
        /// </summary>
        public List<ViewFragment> Sheets { get; set; }
        /// <summary>
        /// List of view fragments
        /// </summary>
        public List<ViewFragment> Views { get; set; }

        /// <summary>
        /// List of room fragments
        /// </summary>
        [DataMember(IsRequired = false)]
        public List<ViewRoom> Rooms { get; set; }
    }
}
