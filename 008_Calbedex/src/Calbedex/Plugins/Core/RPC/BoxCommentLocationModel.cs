/*
 * Plain serializable data holders with auto-properties and no logic. BoxCommentLocationModel
 * captures a stored view: camera placement, field of view and projection, a snapshot image with
 * its cache path, clipping planes, selected, peeled and colored elements, and building
 * identifiers. The clipping-plane, coloring and component classes are the item types of its lists.
 * BoxUploadMetaData is a separate record of a file name, nullable entity references and key-value
 * properties for an upload.
 */
using System.Collections.Generic;

namespace Calbedex.Plugins.Core.RPC
{
    public class BoxCommentLocationModel
    {
        public string Guid { get; set; }
        public PostLocationImage Snapshot { get; set; }
        public string SnapshotCachePath { get; set; }
        /// <summary>
        /// Nullable, so a missing index is kept apart from index zero.
        /// </summary>
        public int? Index { get; set; }
        /// <summary>
        /// Viewpoint, direction and up vector share the TaskHandle type, as do the clipping-plane
        /// fields.
        /// </summary>
        public TaskHandle ViewPoint { get; set; }
        public TaskHandle Direction { get; set; }
        public TaskHandle UpVector { get; set; }
        /// <summary>
        /// Marked as a non-required data member and nullable, so a payload may leave it out.
        /// </summary>
        [System.Runtime.Serialization.DataMember(IsRequired = false)]
        public double? AspectRatio { get; set; }
        public double FieldOfView { get; set; }
        public double? ViewToWorldScale { get; set; }
        public CameraProjectionTypeEnum CameraProjectionType { get; set; }
        /// <summary>
        /// None of the list properties has an initializer, so on a new instance they are null, not
        /// empty, until assigned.
        /// </summary>
        public List<BoxCommentLocationModelClippingPlane> ClippingPlanes { get; set; }
        public List<BoxCommentLocationModelComponent> SelectedElements { get; set; }
        public List<BoxCommentLocationModelColoring> ColorMappings { get; set; }
        public List<BoxCommentLocationModelComponent> PeelingElements { get; set; }
        public bool ElementsDefaultHidden { get; set; }
        public string ExcessiveBCFComponentsMessage { get; set; }
        public int? BuildingID { get; set; }
        public int? BuildingBaseID { get; set; }
        [System.Runtime.Serialization.DataMember(IsRequired = false)]
        public string BranchName { get; set; }
        public ViewLocationState LocationState { get; set; }
    }

    /// <summary>
    /// Each plane is given by a location paired with a direction.
    /// </summary>
    public class BoxCommentLocationModelClippingPlane
    {
        public TaskHandle Location { get; set; }
        public TaskHandle Direction { get; set; }
    }

    public class BoxCommentLocationModelColoring
    {
        [System.Runtime.Serialization.DataMember(IsRequired = false)]
        public string AuthoringToolID { get; set; }
        public string IfcGuid { get; set; }
        public string Color { get; set; }
    }

    /// <summary>
    /// An element carries an IfcGuid and a UniqueID, plus an AuthoringToolID marked as
    /// non-required.
    /// </summary>
    public class BoxCommentLocationModelComponent
    {
        [System.Runtime.Serialization.DataMember(IsRequired = false)]
        public string AuthoringToolID { get; set; }
        public string IfcGuid { get; set; }
        public string UniqueID { get; set; }
    }

    public class BoxUploadMetaData
    {
        public string Filename { get; set; }
        /// <summary>
        /// All entity references are nullable, so any of them may be unset.
        /// </summary>
        public EntityId? MasterID { get; set; }
        [System.Runtime.Serialization.DataMember(IsRequired = false)]
        public EntityId? AreaFileID { get; set; }
        public EntityId? FolderID { get; set; }
        public List<KeyValueRPC_IDString> Properties { get; set; }
        [System.Runtime.Serialization.DataMember(IsRequired = false)]
        public EntityId? StatusCodeID { get; set; }
        [System.Runtime.Serialization.DataMember(IsRequired = false)]
        public string DbePdfFilePath { get; set; }
        [System.Runtime.Serialization.DataMember(IsRequired = false)]
        public EntityId? UploadLogID { get; set; }
        [System.Runtime.Serialization.DataMember(IsRequired = false)]
        public EntityId? SelectedPackageID { get; set; }
    }
}
