using System.Collections.Generic;
using System.Windows.Markup;

namespace PluginCore.RPC.Models.ClashModels
{
    public enum BCF_LocationType
    {
        /// <summary>
        /// The location method is not yet implemented. Fallback to the 2D images.
        /// </summary>
        Empty = 0,
        /// <summary>
        /// The location method is using a preserved 3D perspective.
        /// </summary>
        Orthogonal3D = 1,
        /// <summary>
        /// The location method is using an abstract 2D image that is being snapped onto the x/y-axis.
        /// </summary>
        Perspective3D = 2
    }

    public class LocationModel
    {
        public string Guid = System.Guid.NewGuid().ToString("D");
        public LocationImage Snapshot;
        public ModelInfo ViewPoint;
        public ModelInfo Direction;
        public ModelInfo UpVector;
        public double FieldOfView;
        public List<BoxCommentLocationModelClippingPlane> ClippingPlanes;
        public List<BoxCommentLocationModelComponent> SelectedElements;
        public List<BoxCommentLocationModelColoring> ColorMappings;
        public List<BoxCommentLocationModelComponent> PeelingElements;
        public List<string> ModelGuids;
        public BCF_LocationType LocationType = BCF_LocationType.Orthogonal3D;
        public bool ElementsDefaultHidden = true;
    }
}
