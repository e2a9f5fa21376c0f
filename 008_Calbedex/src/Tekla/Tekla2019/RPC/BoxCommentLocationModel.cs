/*
 * Holds the camera, clipping, selection, colouring and peeling state for a location attached to a
 * box comment, as plain get/set properties for RPC exchange. The three small classes below
 * describe one clipping plane, one colour mapping and one referenced component, and the main model
 * holds lists of them. Nothing here validates or fills in values, so every list and reference
 * stays null until a caller sets it.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PluginCore.RPC
{
    public class BoxCommentLocationModel
    {
        public ViewLocationState LocationState { get; set; }
        public string Guid { get; set; }
        public PostLocationImage Snapshot { get; set; }
        public string SnapshotCachePath { get; set; }
        /// <summary>
        /// Nullable, so an absent index stays null instead of reading as 0.
        /// </summary>
        public int? Index { get; set; }
        public Vector3D ViewPoint { get; set; }
        public Vector3D Direction { get; set; }
        public Vector3D UpVector { get; set; }
        /// <summary>
        /// Marked as not required for data-contract reading, so it can be null when no ratio is
        /// supplied.
        /// </summary>
        [DataMember(IsRequired = false)]
        public double? AspectRatio { get; set; }
        public double FieldOfView { get; set; }
        public double? ViewToWorldScale { get; set; }
        public CameraProjectionTypeEnum CameraProjectionType { get; set; }

        public List<BoxCommentLocationModelClippingPlane> ClippingPlanes { get; set; }
        public List<BoxCommentLocationModelComponent> SelectedElements { get; set; }
        public List<BoxCommentLocationModelColoring> ColorMappings { get; set; }
        /// <summary>
        /// Uses the same component shape as SelectedElements, identified by authoring-tool ID,
        /// unique ID and IFC GUID.
        /// </summary>
        public List<BoxCommentLocationModelComponent> PeelingElements { get; set; }

        public bool ElementsDefaultHidden { get; set; }
        public string ExcessiveBCFComponentsMessage { get; set; }
        public int? BuildingID { get; set; }
        public int? BuildingBaseID { get; set; }
    }


    /// <summary>
    /// A clipping plane given by a point (Location) and a Direction vector.
    /// </summary>
    public class BoxCommentLocationModelClippingPlane
    {
        public Vector3D Location { get; set; }
        public Vector3D Direction { get; set; }
    }

    public class BoxCommentLocationModelColoring
    {
        [DataMember(IsRequired = false)]
        public string AuthoringToolID { get; set; }
        public string IfcGuid { get; set; }
        /// <summary>
        /// The colour is kept as a string, and this class does not check its format.
        /// </summary>
        public string Color { get; set; }
    }

    public class BoxCommentLocationModelComponent
    {
        [DataMember(IsRequired = false)]
        public string AuthoringToolID { get; set; }
        public string UniqueID { get; set; }
        public string IfcGuid { get; set; }
    }
}
