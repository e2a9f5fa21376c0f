using System.Collections.Generic;

namespace Calbedex.Plugins.Core.Client.Build.Models.PririLor
{
    public class BoxCommentLocationModel
    {
        public string Guid { get; set; }
        /// <summary>
		/// Snapshot of the view
		/// </summary>
		public PostLocationImage Snapshot { get; set; }
        /// <summary>
		/// Path to where the <see cref="Snapshot"></see> might be cached.
        /// Has no effect if the position is not duplicated.
		/// </summary>
		public string SnapshotCachePath { get; set; }

        public int? Index { get; set; }

        /// <summary>
		/// Camera location
		/// </summary>
		public LocationVector ViewPoint { get; set; }

        /// <summary>
        /// Vector parallel to the cameras line of sight
        /// </summary>
        public LocationVector Direction { get; set; }

        /// <summary>
        /// Vector that defines the cameras vertical rotation. The cross-product of <see cref="Direction"/> and this vector should be positive towards the right side of the camera. Together with <see cref="Direction"/> this vector is the basis for the plane that the camera is looking out through.
        /// </summary>
        public LocationVector UpVector { get; set; }

        /// <summary>
        /// The ratio of the camera that is the width
        /// </summary>
        public double? AspectRatio { get; set; }

        /// <summary>
        /// The vertical field of view. The angle is between the planes that are defined by <see cref="Direction"/> and <see cref="UpVector"/> and the upper resp. lower plane (depending on orientation)
        /// </summary>
        public double FieldOfView { get; set; }
        /// <summary>
        /// The scale from view to world distances. In the case of orthogonal projections this is the width of view  / width of model or height of view / height of model (<see cref="CameraProjectionType"/>)
        /// </summary>
        public double? ViewToWorldScale { get; set; }

        public CameraProjection CameraProjectionType { get; set; }

        public List<BoxCommentLocationModelClippingPlane> ClippingPlanes { get; set; }

        public List<BoxCommentLocationModelComponent> SelectedElements { get; set; }

        public List<BoxCommentLocationModelColoring> ColorMappings { get; set; }

        public List<BoxCommentLocationModelComponent> PeelingElements { get; set; }

        public bool ElementsDefaultHidden { get; set; }

        /// <summary>
        /// If any element list in the location (i.e. selected elements, peeling elements, coloring) has a number of elements that cause the BCF object to break the backend limits for maximum number of elements.<br/>
        /// The concatenation of `Selected elements`, `Hidden elements` and `Elements in color mapping` in the viewpoint sent to the backend has to be less that 65.536.
        /// </summary>
        public string ExcessiveBcfComponentsMessage { get; set; }

        /// <summary>
        /// The specific building the <see cref="ViewLocationState"/> is taken in. Can be <see langword="null"/> if the building is unknown (when coming from a BBox without this information)
        /// </summary>
        public int? BuildingId { get; set; }
        /// <summary>
        /// If the commentLocation is part of a versioning chain. Allows us to show which version a comment was written in when a new version exists. If null the location is not part of a versioning chain.
        /// </summary>
        public int? BuildingBaseId { get; set; }

        /// <summary>
        /// The branch that the building this<see cref="ViewLocationState"/> is taken from is on. Can be <see langword="null"/> if the building is unknown (when coming from a BBox without this information)
        /// </summary>
        public string BranchName { get; set; }

        /// <summary>
        /// Which state the location is in, i.e. Valid, or IfcFileNotFoundInBook or other errors
        /// </summary>
        public ViewLocationState LocationState { get; set; }
    }
}
