/*
 * Plain data classes that describe where a comment points in a model. The location model holds a
 * camera pose, an optional snapshot, clipping planes, and lists of selected, colored and peeled
 * components, plus building and branch fields. The three smaller classes appear only inside its
 * lists, and each component or coloring entry carries an authoring-tool id and an IFC GUID. None
 * of the classes has logic.
 */
using System.Collections.Generic;
using Calbedex.Plugins.Core.Client.Shared.Models;

namespace Calbedex.Plugins.Core.Client.Build.Models.PririLor
{
    public class BoxCommentLocationModel
    {
        public string Guid { get; set; }
        public PostLocationImage Snapshot { get; set; }
        public string SnapshotCachePath { get; set; }
        public int? Index { get; set; }
        public XYZModel ViewPoint { get; set; }
        public XYZModel Direction { get; set; }
        public XYZModel UpVector { get; set; }
        public double? AspectRatio { get; set; }
        /// <summary>
        /// FieldOfView is a plain double and reads 0 when never set, unlike the nullable
        /// AspectRatio and ViewToWorldScale, where null marks an absent value.
        /// </summary>
        public double FieldOfView { get; set; }
        public double? ViewToWorldScale { get; set; }
        public ModelViewCameraProjectionType CameraProjectionType { get; set; }
        /// <summary>
        /// No list property has an initializer, so each one is null on a new instance until a
        /// caller assigns it.
        /// </summary>
        public List<BoxCommentLocationModelClippingPlane> ClippingPlanes { get; set; }
        public List<BoxCommentLocationModelComponent> SelectedElements { get; set; }
        public List<BoxCommentLocationModelColoring> ColorMappings { get; set; }
        public List<BoxCommentLocationModelComponent> PeelingElements { get; set; }
        public bool ElementsDefaultHidden { get; set; }
        public string ExcessiveBcfComponentsMessage { get; set; }
        public int? BuildingId { get; set; }
        public int? BuildingBaseId { get; set; }
        public string BranchName { get; set; }
        /// <summary>
        /// Every new instance starts as Exported unless a caller assigns another state.
        /// </summary>
        public ViewLocationState LocationState { get; set; } = ViewLocationState.Exported;
    }

    public class BoxCommentLocationModelClippingPlane
    {
        public XYZModel Location { get; set; }
        public XYZModel Direction { get; set; }
    }

    public class BoxCommentLocationModelColoring
    {
        public string AuthoringToolId { get; set; }
        public string IfcGuid { get; set; }
        public string Color { get; set; }
    }

    public class BoxCommentLocationModelComponent
    {
        public string AuthoringToolId { get; set; }
        public string IfcGuid { get; set; }
        public string UniqueId { get; set; }
    }
}
