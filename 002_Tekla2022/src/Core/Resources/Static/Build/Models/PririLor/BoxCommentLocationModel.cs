/*
 * Holds the camera state and element sets for one comment location: position vectors, projection
 * settings, clipping planes, selected, colored and peeled components, plus building and branch
 * identifiers. Snapshot and the four lists start non-null, so a new instance can be filled without
 * null checks; the nullable numbers mark values that may be absent.
 */
using System.Collections.Generic;

namespace Calbedex.Plugins.Core.Client.Build.Models.PririLor
{
    public class BoxCommentLocationModel
    {
        public string Guid { get; set; }

        public PostLocationImage Snapshot { get; set; } = new PostLocationImage();

        public string SnapshotCachePath { get; set; }

        public int? Index { get; set; }

        public BoxVector ViewPoint { get; set; }

        public BoxVector Direction { get; set; }

        public BoxVector UpVector { get; set; }

        public double? AspectRatio { get; set; }

        /// <summary>
        /// Not nullable, so it reads 0 when never set, unlike AspectRatio and ViewToWorldScale.
        /// </summary>
        public double FieldOfView { get; set; }

        public double? ViewToWorldScale { get; set; }

        public CameraProjectionType CameraProjectionType { get; set; }

        public List<BoxCommentLocationModelClippingPlane> ClippingPlanes { get; set; } = new List<BoxCommentLocationModelClippingPlane>();

        public List<BoxCommentLocationModelComponent> SelectedElements { get; set; } = new List<BoxCommentLocationModelComponent>();

        public List<BoxCommentLocationModelColoring> ColorMappings { get; set; } = new List<BoxCommentLocationModelColoring>();

        public List<BoxCommentLocationModelComponent> PeelingElements { get; set; } = new List<BoxCommentLocationModelComponent>();

        public bool ElementsDefaultHidden { get; set; }

        public string ExcessiveBcfComponentsMessage { get; set; }

        public int? BuildingId { get; set; }

        public int? BuildingBaseId { get; set; }

        public string BranchName { get; set; }

        public ViewLocationState LocationState { get; set; }
    }
}
