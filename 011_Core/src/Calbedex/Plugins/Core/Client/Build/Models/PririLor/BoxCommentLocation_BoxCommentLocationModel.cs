/*
 * Holds the data for a saved comment location in a 3D view: camera position, direction, up vector,
 * field of view, optional aspect ratio and scale, and projection type, plus clipping planes,
 * selected, colored and peeled components, a hidden-by-default flag, building and branch
 * identifiers, and a snapshot with its cache path.
 */
using Calbedex.Plugins.Core.Client.Build.Models.CameraPositioning;
using System.Collections.Generic;

namespace Calbedex.Plugins.Core.Client.Build.Models.PririLor
{
    public class BoxCommentLocationModel
    {
        public string Guid { get; set; }
        public PostLocationImage Snapshot { get; set; }
        public string SnapshotCachePath { get; set; }
        /// <summary>
        /// Nullable, so an unset index differs from index 0.
        /// </summary>
        public int? Index { get; set; }
        public Point3D ViewPoint { get; set; }
        public Point3D Direction { get; set; }
        public Point3D UpVector { get; set; }
        public double? AspectRatio { get; set; }
        public double FieldOfView { get; set; }
        public double? ViewToWorldScale { get; set; }
        public CameraProjection CameraProjectionType { get; set; }
        public List<BoxCommentLocationModelClippingPlane> ClippingPlanes { get; set; }
        public List<BoxCommentLocationModelComponent> SelectedElements { get; set; }
        /// <summary>
        /// Component coloring to apply to the view
        /// </summary>
        public List<BoxCommentLocationModelColoring> ColorMappings { get; set; }
        /// <summary>
        /// Transparent peeling of elements. Overrides the color mappings of the same component
        /// </summary>
        public List<BoxCommentLocationModelComponent> PeelingElements { get; set; }
        public bool ElementsDefaultHidden { get; set; }

        public string ExcessiveBcfComponentsMessage { get; set; }

        /// <summary>
        /// Both building identifiers are nullable, so a location need not be tied to a building.
        /// </summary>
        public int? BuildingId { get; set; }
        public int? BuildingBaseId { get; set; }

        public string BranchName { get; set; }

        public ViewLocationState LocationState { get; set; }
    }
}
