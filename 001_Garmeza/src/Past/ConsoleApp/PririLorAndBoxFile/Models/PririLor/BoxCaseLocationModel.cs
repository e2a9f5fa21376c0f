using System.Collections.Generic;

namespace Calbedex.Plugins.Core.Client.Build.Models.PririLor
{
    /// <summary>
    /// Main class for serializing camera location and model settings to a bcx file.
    /// </summary>
    public class BoxCommentLocationModel
    {
        /// <summary>
        /// Gets or sets the fixed GUID is used to determine if two comment files contain views with the same camera settings. If the GUIDs are the same,
        /// the two cameras are considered identical. Comment files that have identical cameras will replace each others snapshots if
        /// the user chooses to.
        /// </summary>
        public string Guid { get; set; }

        /// <summary>
        /// Gets or sets the optional and only used by clients.
        /// </summary>
        public PostLocationImage Snapshot { get; set; }

        /// <summary>
        /// Gets or sets a path where the clients can cache the location snapshot to improve performance.
        /// </summary>
        public string SnapshotCachePath { get; set; }

        /// <summary>
        /// Gets or sets index for the order of locations.
        /// </summary>
        public int? Index { get; set; }

        /// <summary>
        /// Gets or sets the camera view point.
        /// </summary>
        public au ViewPoint { get; set; }

        /// <summary>
        /// Gets or sets the camera direction.
        /// </summary>
        public au Direction { get; set; }

        /// <summary>
        /// Gets or sets the camera up vector.
        /// </summary>
        public au UpVector { get; set; }

        /// <summary>
        /// Gets or sets the camera aspect ratio. The aspect ratio is the ratio of the width of the
        /// camera view port to the height. It depends on the actual size of the snapshot window which is unknown at the time the camera
        /// settings are created. Therefore the aspect ratio is defined in the camera file and overwritted by the client app runtime.
        /// </summary>
        public double? AspectRatio { get; set; }

        /// <summary>
        /// Gets or sets the camera opening angle in radians.
        /// </summary>
        public double FieldOfView { get; set; }

        /// <summary>
        /// Gets or sets a ratio: model dimension / view-port dimension at the view point in the cameras view direction. I.e
        /// if the camera is located close tho the model then the renderer will consider a single pixel to represent a small length scale thus
        /// resulting in a smaller ratio. If the camera stands back away from the model then the value will be larger because the model
        /// is compressed in the camera view port.
        /// </summary>
        public double? ViewToWorldScale { get; set; }

        /// <summary>
        /// Gets or sets the camera perspective parameters.
        /// </summary>
        public asf CameraProjectionType { get; set; }

        /// <summary>
        /// Gets or sets the optional setup for clipping planes.
        /// </summary>
        public List<BoxCommentLocationModelClippingPlane> ClippingPlanes { get; set; }

        /// <summary>
        /// Gets or sets the optional with components to 'focus' selection on.
        /// </summary>
        public List<BoxCommentLocationModelComponent> SelectedElements { get; set; }

        /// <summary>
        /// Gets or sets the optional coloring of components.
        /// </summary>
        public List<BoxCommentLocationModelColoring> ColorMappings { get; set; }

        /// <summary>
        /// Gets or sets the optional list with elements to peel.
        /// </summary>
        public List<BoxCommentLocationModelComponent> PeelingElements { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the elements are hidden by default and apply color settings when unhiding elements.
        /// This is useful when expecting to reconstruct the illumination of an element mostly hidden within other geometry.
        /// </summary>
        public bool ElementsDefaultHidden { get; set; }

        /// <summary>
        /// Gets or sets information why some elements in the xml may not have been imported, most likely because there were more than
        /// the supported number of elements in the xml.
        /// </summary>
        public string ExcessiveBcfComponentsMessage { get; set; }

        /// <summary>
        /// Gets or sets
        /// the building id belonging to this location.
        /// </summary>
        public int? BuildingId { get; set; }

        /// <summary>
        /// Gets or sets the building base id belonging to this location.
        /// </summary>
        public int? BuildingBaseId { get; set; }

        /// <summary>
        /// Gets or sets
        /// the branch name belonging to this location;  e.g.: Structural, MEP, Civil, Architectural.
        /// </summary>
        public string BranchName { get; set; }

        /// <summary>
        /// Gets or sets
        /// optional location state; e.g.: Existing, New-Built, Decommissioned.
        /// </summary>
        public ViewLocationState LocationState { get; set; }
    }

    /// <summary>
    /// Class defining a model clipping plane.
    /// </summary>
    public class BoxCommentLocationModelClippingPlane
    {
        /// <summary>
        /// Gets or sets a specific point located in the plane.
        /// </summary>
        public au Location { get; set; }

        /// <summary>
        /// Gets or sets the plane normal direction.
        /// </summary>
        public au Direction { get; set; }
    }

    /// <summary>
    /// Class with colors for specific elements.
    /// </summary>
    public class BoxCommentLocationModelColoring
    {
        /// <summary>
        /// Gets or sets the authoring tool id. Such as Application or BIM Authoring tool. E.g. Revit.
        /// If no authoring tool is provided, the clients should try to use the ifc global id.
        /// </summary>
        public string AuthoringToolId { get; set; }

        /// <summary>
        /// Gets or sets optional support for coloring by ifc global ids. An IfcGuid can represent many elements, and only very few
        /// authoring tools will be able to address elements via IfcGuid. That's why the element adressing through
        /// properties intentionally have been left out.
        /// </summary>
        public string IfcGuid { get; set; }

        /// <summary>
        /// Gets or sets the color expression in RGBA format as suggested by the following example:
        /// Red: FF000000, Black: 00000000, White: FFFFFFFF.
        /// If the values are less than three byte, the missing header bytes are assumed to be zeros:
        /// Red: FF, Lime: FF00, Blue: FF.
        /// </summary>
        public string Color { get; set; }
    }

    /// <summary>
    /// Class defining an element.
    /// </summary>
    public class BoxCommentLocationModelComponent
    {
        /// <summary>
        /// Gets or sets the authoring tool id. Such as Application or BIM Authoring tool. E.g. Revit.
        /// If no authoring tool is provided, the clients should try to use the ifc global id.
        /// </summary>
        public string AuthoringToolId { get; set; }

        /// <summary>
        /// Gets or sets the IfcGuid. An IfcGuid can represent many elements, and only very few
        /// authoring tools will be able to address elements via IfcGuid. That's why the element adressing through
        /// properties intentionally have been left out.
        /// </summary>
        public string IfcGuid { get; set; }

        /// <summary>
        /// Gets or sets the unique id of the element.
        /// </summary>
        public string UniqueId { get; set; }
    }
}
