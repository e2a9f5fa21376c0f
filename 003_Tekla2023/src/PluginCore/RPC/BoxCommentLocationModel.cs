/*
 * Stores a set of values named as camera settings (ViewPoint, Direction, UpVector, FieldOfView, an
 * optional AspectRatio and ViewToWorldScale, CameraProjectionType), together with clipping planes,
 * element lists, color mappings, identifiers and snapshot data. It is a plain mutable holder. Each
 * property is a bare get/set over its own private field, with no checks, copying or change
 * notification, so whatever a caller or deserializer assigns is stored and returned unchanged. The
 * list item types are the BoxCommentLocationModel* classes defined alongside it in this namespace.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PluginCore.RPC
{
    public class BoxCommentLocationModel
    {
        private ViewLocationState locationState;

        private string guid;

        private PostLocationImage snapshot;

        private string snapshotCachePath;

        /// <summary>
        /// This is nullable, so an unset index is null rather than 0, and callers must check
        /// HasValue before using it as a number.
        /// </summary>
        private int? index;

        private ModelInfo viewPoint;

        private ModelInfo direction;

        private ModelInfo upVector;

        /// <summary>
        /// AspectRatio and ViewToWorldScale are nullable, but FieldOfView below is a plain double.
        /// If FieldOfView is never assigned it reads as 0.0, which cannot be told apart from an
        /// explicit zero.
        /// </summary>
        private double? aspectRatio;

        private double fieldOfView;

        private double? viewToWorldScale;

        /// <summary>
        /// An unassigned enum field holds whichever member has underlying value 0; it does not hold
        /// a "missing" marker.
        /// </summary>
        private CameraProjectionTypeEnum cameraProjectionType;

        /// <summary>
        /// All four list fields start as null, not as empty lists. Code that iterates them must
        /// handle null as well as empty.
        /// </summary>
        private List<BoxCommentLocationModelClippingPlane> clippingPlanes;

        private List<BoxCommentLocationModelComponent> selectedElements;

        private List<BoxCommentLocationModelColoring> colorMappings;

        private List<BoxCommentLocationModelComponent> peelingElements;

        /// <summary>
        /// This defaults to false when never set.
        /// </summary>
        private bool elementsDefaultHidden;

        private string excessiveBCFComponentsMessage;

        private int? buildingID;

        private int? buildingBaseID;

        public ViewLocationState LocationState
        {
            get { return locationState; }
            set { locationState = value; }
        }

        public string Guid
        {
            get { return guid; }
            set { guid = value; }
        }

        public PostLocationImage Snapshot
        {
            get { return snapshot; }
            set { snapshot = value; }
        }

        public string SnapshotCachePath
        {
            get { return snapshotCachePath; }
            set { snapshotCachePath = value; }
        }

        public int? Index
        {
            get { return index; }
            set { index = value; }
        }

        public ModelInfo ViewPoint
        {
            get { return viewPoint; }
            set { viewPoint = value; }
        }

        public ModelInfo Direction
        {
            get { return direction; }
            set { direction = value; }
        }

        public ModelInfo UpVector
        {
            get { return upVector; }
            set { upVector = value; }
        }

        /// <summary>
        /// DataMember marks this as optional (IsRequired = false), so a serializer that honors the
        /// attribute accepts input without it and leaves the value null.
        /// </summary>
        [DataMember(IsRequired = false)]
        public double? AspectRatio
        {
            get { return aspectRatio; }
            set { aspectRatio = value; }
        }

        public double FieldOfView
        {
            get { return fieldOfView; }
            set { fieldOfView = value; }
        }

        public double? ViewToWorldScale
        {
            get { return viewToWorldScale; }
            set { viewToWorldScale = value; }
        }

        public CameraProjectionTypeEnum CameraProjectionType
        {
            get { return cameraProjectionType; }
            set { cameraProjectionType = value; }
        }

        public List<BoxCommentLocationModelClippingPlane> ClippingPlanes
        {
            get { return clippingPlanes; }
            set { clippingPlanes = value; }
        }

        public List<BoxCommentLocationModelComponent> SelectedElements
        {
            get { return selectedElements; }
            set { selectedElements = value; }
        }

        public List<BoxCommentLocationModelColoring> ColorMappings
        {
            get { return colorMappings; }
            set { colorMappings = value; }
        }

        public List<BoxCommentLocationModelComponent> PeelingElements
        {
            get { return peelingElements; }
            set { peelingElements = value; }
        }

        public bool ElementsDefaultHidden
        {
            get { return elementsDefaultHidden; }
            set { elementsDefaultHidden = value; }
        }

        public string ExcessiveBCFComponentsMessage
        {
            get { return excessiveBCFComponentsMessage; }
            set { excessiveBCFComponentsMessage = value; }
        }

        public int? BuildingID
        {
            get { return buildingID; }
            set { buildingID = value; }
        }

        public int? BuildingBaseID
        {
            get { return buildingBaseID; }
            set { buildingBaseID = value; }
        }
    }
}
