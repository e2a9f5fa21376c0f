/*
 * Plain property bag for a saved model view attached to a comment: camera placement and
 * projection, clipping planes, element selection, coloring and hidden elements, a snapshot image,
 * and the building and branch it refers to. No member has validation or a default, so lists and
 * nullable values stay null until a caller sets them.
 */
using System.Collections.Generic;

namespace Calbedex.Plugins.Core.Comments.Models
{
    public class BoxCommentLocationModel
    {
        public string Guid { get; set; }
        public PostLocationImage Snapshot { get; set; }
        public string SnapshotCachePath { get; set; }

        public int? Index { get; set; }
        public Vector3D ViewPoint { get; set; }
        public Vector3D Direction { get; set; }
        public Vector3D UpVector { get; set; }
        /// <summary>
        /// Nullable, unlike FieldOfView, so a missing aspect ratio can be told apart from zero.
        /// </summary>
        public double? AspectRatio { get; set; }
        public double FieldOfView { get; set; }
        public double? ViewToWorldScale { get; set; }

        public Calbedex.Plugins.Core.RPC.CameraProjectionTypeEnum CameraProjectionType { get; set; }

        public List<BoxCommentLocationModelClippingPlane> ClippingPlanes { get; set; }
        public List<BoxCommentLocationModelComponent> SelectedElements { get; set; }
        public List<BoxCommentLocationModelColoring> ColorMappings { get; set; }
        public List<BoxCommentLocationModelComponent> PeelingElements { get; set; }

        public bool ElementsDefaultHidden { get; set; }
        public string ExcessiveBcfComponentsMessage { get; set; }
        public LongId? BuildingID { get; set; }
        public LongId? BuildingBaseID { get; set; }
        public string BranchName { get; set; }

        public ViewLocationState LocationState { get; set; }
    }
}
