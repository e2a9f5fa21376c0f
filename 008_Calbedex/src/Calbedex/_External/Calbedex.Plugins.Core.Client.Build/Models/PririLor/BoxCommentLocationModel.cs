using System;
using System.Collections.Generic;

namespace Calbedex.Plugins.Core.Client.Build.Models.PririLor
{
    /// <summary>
    /// LocationModel for use with Pririlor
    /// - </summary>
    public class BoxCommentLocationModel
    {
        /// <summary>
        /// Comment guid of a Post
        /// </summary>
        public string Guid { get; set; }

        /// <summary>
        /// The Post graphical snapshot
        /// </summary>
        public PostLocationImage Snapshot { get; set; }

        /// <summary>
        /// Path on local machine where comment snapshot can be found
        /// </summary>
        public string SnapshotCachePath { get; set; }

        /// <summary>
        /// The method of defining the referenced location.
        /// </summary>
        public int? Index { get; set; }

        /// <summary>
        /// The location of the camera
        /// </summary>
        public Point3D
            ViewPoint
        {
            get;
            set;
        }

        /// <summary>
        /// The direction of the viewpoint
        /// </summary>
        public Point3D
            Direction
        {
            get;
            set;
        }

        /// <summary>
        /// The up vector of the camera
        /// </summary>
        public Point3D
            UpVector
        {
            get;
            set;
        }

        /// <summary>
        /// Aspect ratio for the viewpoint
        /// </summary>
        public double? AspectRatio { get; set; }

        /// <summary>
        /// Field of view in radians.
        /// Used only with PerspectiveCamera
        /// </summary>
        public double FieldOfView { get; set; }

        /// <summary>
        /// The scale factor between "view-units" and world units. I.e. this value represents
        /// how many world units of length corresponds to one view-unit. This scaling factor
        /// is used to transform component highlighting, clipping planes etc. specifications
        /// from the view-space to the world-space. E.g. it is used to scale the dashes in
        /// the dashed line created from specifying a clipping plane.
        /// </summary>
        public double? ViewToWorldScale { get; set; }

        /// <summary>
        /// Projection type for the viewpoint
        /// </summary>
        public ProjectionType
            CameraProjectionType
        {
            get;
            set;
        }

        /// <summary>
        /// Clipping planes active for the viewpoint
        /// </summary>
        public List<BoxCommentLocationModelClippingPlane>
            ClippingPlanes
        {
            get;
            set;
        }

        /// <summary>
        /// Elements that are hightlighted in Calbedex viewer
        /// </summary>
        public List<BoxCommentLocationModelComponent>
            SelectedElements
        {
            get;
            set;
        }

        /// <summary>
        /// Elements that are colour graded in Calbedex viewer
        /// </summary>
        public List<BoxCommentLocationModelColoring>
            ColorMappings
        {
            get;
            set;
        }

        /// <summary>
        /// Elements that are peeled (hidden) in BIM 360 viewer
        /// </summary>
        public List<BoxCommentLocationModelComponent>
            PeelingElements
        {
            get;
            set;
        }

        /// <summary>
        /// Flag that is 'true' unless explicitly defined VISIBLE in BIM 360 viewer
        /// </summary>
        public bool ElementsDefaultHidden
        {
            get;
            set;
        }

        /// <summary>
        /// If we have excessive components, we write no components, with this message
        /// </summary>
        public string ExcessiveBcfComponentsMessage
        {
            get;
            set;
        }

        /// <summary>
        /// Calbedex Building Id that guid is connected to
        /// </summary>
        public int? BuildingId
        {
            get;
            set;
        }

        /// <summary>
        /// Calbedex Building Base id that guid is connected to
        /// </summary>
        public int? BuildingBaseId
        {
            get;
            set;
        }

        /// <summary>
        /// Branch that this comment belongs to
        /// </summary>
        public string BranchName
        {
            get;
            set;
        }

        /// <summary>
        /// The loaded model state at the time of creation
        /// </summary>
        public ViewLocationState LocationState
        {
            get;
            set;
        }



    }

    public class BoxCommentLocationModelClippingPlane
    {
        /// <summary>
        /// A point on the plane.
        /// </summary>
        public Point3D
            Location
        {
            get;
            set;
        }

        /// <summary>
        /// A vector normal to the plane.
        /// </summary>
        public Point3D
            Direction
        {
            get;
            set;
        }
    }

    public class BoxCommentLocationModelColoring
    {
        public string
            AuthoringToolId
        {
            get;
            set;
        }

        public string
            IfcGuid
        {
            get;
            set;
        }

        public string
            Color
        {
            get;
            set;
        }

    }

    /// <summary>
    /// Basically identical with ViewerComponentInfo;
    /// All fields are optional.
    /// One would typically set the AuthoringToolId, and optionally the IfcGuid.
    /// The other fields should not normally be set.
    /// Other exporters may write to this file as well,
    /// so other (unknown) fields may also be present in the file.
    /// </summary>
    public class BoxCommentLocationModelComponent
    {
        public string
            AuthoringToolId
        {
            get;
            set;
        }

        public string
            IfcGuid
        {
            get;
            set;
        }

        public string
            UniqueId
        {
            get;
            set;
        }
    }

    internal class BoxUploadMetaData
    {
        public string Filename { get; set; }
        public EntityId? MasterID { get; set; }
        public EntityId? AreaFileID { get; set; }
        public EntityId? FolderID { get; set; }
        public List<Shared.Models.KeyValueRpc_IdString> Properties { get; set; }
        public EntityId? StatusCodeID { get; set; }
        public string DbePdfFilePath { get; set; }
        public EntityId? UploadLogID { get; set; }
        public EntityId? SelectedPackageID { get; set; }
    }

    public class PostLocationImage
    {
        /// <summary>
        /// Collection of metadata the image may carry, e.g. coordinates, capture date etc.
        /// </summary>
        public List<Shared.Models.KeyValueStringString>
            Metadata
        {
            get;
            set;
        }

        /// <summary>
        /// The binary image data.
        /// </summary>
        public byte[] Data
        {
            get;
            set;
        }

        /// <summary>
        /// The image type.
        /// </summary>
        public ImageType
            Type
        {
            get;
            set;
        }

        /// <summary>
        /// The full, intended filename of the image, including suffix. Note: Image may have been convert to
        /// keep server side compatibility.
        /// </summary>
        public string FileName
        {
            get;
            set;
        }

        /// <summary>
        /// The binary store reference placing the image in the Calbedex cloud
        /// </summary>
        public string
            BinaryStoreGuid
        {
            get;
            set;
        }
    }
}
