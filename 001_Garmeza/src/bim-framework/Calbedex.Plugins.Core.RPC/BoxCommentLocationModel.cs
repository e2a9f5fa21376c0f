/*
 * Plain data holder with no logic: it carries a saved view's camera (position, direction, up
 * vector, field of view, projection type, optional aspect ratio and scale), a snapshot or its
 * cache path, and element lists for selection, coloring, peeling and clipping. Every property is a
 * public auto-property, so callers fill and change it freely and nothing here validates values.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calbedex.Plugins.Core.RPC
{
    /// <summary>
    /// Comment location object, which keeps guid, viewpoint and direction (coordinates).
    /// Snapshot, camera data, highlights can be stored, then forwarded to the browser.
    /// </summary>
    public class BoxCommentLocationModel
    {
        public string Guid { get; set; }
        public PostLocationImage Snapshot { get; set; }

        public string SnapshotCachePath { get; set; }
        /// <summary>
        /// Nullable, so null (no index) stays distinct from 0.
        /// </summary>
        public int? Index { get; set; }
        public ProgressReporter ViewPoint { get; set; }
        public ProgressReporter Direction { get; set; }
        public ProgressReporter UpVector { get; set; }

        [DataMember(IsRequired = false)]
        public double? AspectRatio { get; set; }

        /// <summary>
        /// Not nullable, so an unset field of view reads as 0 rather than null, unlike
        /// ViewToWorldScale below.
        /// </summary>
        public double FieldOfView { get; set; }
        public double? ViewToWorldScale { get; set; }

        public CameraProjectionTypeEnum CameraProjectionType { get; set; }

        public List<BoxCommentLocationModelClippingPlane> ClippingPlanes { get; set; }
        public List<BoxCommentLocationModelComponent> SelectedElements { get; set; }

        public List<BoxCommentLocationModelColoring> ColorMappings { get; set; }

        public List<BoxCommentLocationModelComponent> PeelingElements { get; set; }

        /// <summary>
        /// Defaults to false when never set.
        /// </summary>
        public bool ElementsDefaultHidden { get; set; }

        public string ExcessiveBCFComponentsMessage { get; set; }

        /// <summary>
        /// Both building ids are nullable, so a location can carry no building reference.
        /// </summary>
        public int? BuildingID { get; set; }
        public int? BuildingBaseID { get; set; }

        [DataMember(IsRequired = false)]
        public string BranchName { get; set; }

        public ViewLocationState LocationState { get; set; }
    }
}
