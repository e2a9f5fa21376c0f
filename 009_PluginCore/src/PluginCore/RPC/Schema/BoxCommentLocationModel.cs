/*
 * Holds the saved view state for a comment: the camera's position, direction and up vectors, its
 * projection settings, clipping planes, the components that are selected, colored or peeled, plus
 * a snapshot, state and building identifiers. Every class here is a plain property bag. Its
 * getters and setters pass values straight to private fields with no validation, and the setters
 * keep the reference they are given. BoxCommentLocationModel gathers the other three classes
 * through its lists. Clipping planes pair a location with a direction, while coloring and
 * component entries identify elements by IfcGuid and an optional AuthoringToolID.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PluginCore.RPC
{
    // Model Viewpoint : the camera position and state
    public class BoxCommentLocationModel
    {
        ViewLocationState locationState;
        string guid;
        PostLocationImage snapshot;
        string snapshotCachePath;
        /// <summary>
        /// Nullable, so an index that was never set stays null rather than reading as 0.
        /// </summary>
        int? index;
        aps viewPoint;
        aps direction;
        aps upVector;
        double? aspectRatio;
        /// <summary>
        /// Unlike aspectRatio and viewToWorldScale, fieldOfView is not nullable, so a model built
        /// without it reads 0 and cannot be told apart from an explicit zero.
        /// </summary>
        double fieldOfView;
        double? viewToWorldScale;
        CameraProjectionTypeEnum cameraProjectionType;
        /// <summary>
        /// All four lists start null and nothing in this class creates them, so readers must handle
        /// null as well as an empty list.
        /// </summary>
        List<BoxCommentLocationModelClippingPlane> clippingPlanes;
        List<BoxCommentLocationModelComponent> selectedElements;
        List<BoxCommentLocationModelColoring> colorMappings;
        List<BoxCommentLocationModelComponent> peelingElements;
        /// <summary>
        /// Defaults to false when never assigned.
        /// </summary>
        bool elementsDefaultHidden;
        string excessiveBCFComponentsMessage;
        /// <summary>
        /// Both building identifiers are nullable, so a view without a building keeps null here.
        /// </summary>
        int? buildingID;
        int? buildingBaseID;


        public ViewLocationState LocationState
        {
            get => locationState;
            set => locationState = value;
        }


        public string Guid
        {
            get => guid;
            set => guid = value;
        }


        public PostLocationImage Snapshot
        {
            get => snapshot;
            set => snapshot = value;
        }


        public string SnapshotCachePath
        {
            get => snapshotCachePath;
            set => snapshotCachePath = value;
        }


        public int? Index
        {
            get => index;
            set => index = value;
        }


        public aps ViewPoint
        {
            get => viewPoint;
            set => viewPoint = value;
        }


        public aps Direction
        {
            get => direction;
            set => direction = value;
        }


        public aps UpVector
        {
            get => upVector;
            set => upVector = value;
        }


        /// <summary>
        /// DataMember(IsRequired = false) marks the aspect ratio as optional for any serializer
        /// that honors the attribute, which fits its nullable type.
        /// </summary>
        [DataMember(IsRequired = false)]
        public double? AspectRatio
        {
            get => aspectRatio;
            set => aspectRatio = value;
        }


        public double FieldOfView
        {
            get => fieldOfView;
            set => fieldOfView = value;
        }


        public double? ViewToWorldScale
        {
            get => viewToWorldScale;
            set => viewToWorldScale = value;
        }


        public CameraProjectionTypeEnum CameraProjectionType
        {
            get => cameraProjectionType;
            set => cameraProjectionType = value;
        }


        /// <summary>
        /// The getter returns the stored list itself, so adding or removing planes through it
        /// changes this model directly.
        /// </summary>
        public List<BoxCommentLocationModelClippingPlane> ClippingPlanes
        {
            get => clippingPlanes;
            set => clippingPlanes = value;
        }


        public List<BoxCommentLocationModelComponent> SelectedElements
        {
            get => selectedElements;
            set => selectedElements = value;
        }


        public List<BoxCommentLocationModelColoring> ColorMappings
        {
            get => colorMappings;
            set => colorMappings = value;
        }


        public List<BoxCommentLocationModelComponent> PeelingElements
        {
            get => peelingElements;
            set => peelingElements = value;
        }


        public bool ElementsDefaultHidden
        {
            get => elementsDefaultHidden;
            set => elementsDefaultHidden = value;
        }


        public string ExcessiveBCFComponentsMessage
        {
            get => excessiveBCFComponentsMessage;
            set => excessiveBCFComponentsMessage = value;
        }


        public int? BuildingID
        {
            get => buildingID;
            set => buildingID = value;
        }


        public int? BuildingBaseID
        {
            get => buildingBaseID;
            set => buildingBaseID = value;
        }
    }


    /// <summary>
    /// A single clipping plane, given as a location and a direction in the same aps type used for
    /// the camera vectors.
    /// </summary>
    public class BoxCommentLocationModelClippingPlane
    {
        aps location;
        aps direction;


        public aps Location
        {
            get => location;
            set => location = value;
        }


        public aps Direction
        {
            get => direction;
            set => direction = value;
        }
    }


    /// <summary>
    /// Ties a color string to one element, found by IfcGuid and optionally AuthoringToolID. The
    /// format of the color string is whatever the producer writes.
    /// </summary>
    public class BoxCommentLocationModelColoring
    {
        string authoringToolID;
        string ifcGuid;
        string color;


        /// <summary>
        /// Optional for serializers that honor DataMember, so IfcGuid may be the only identifier
        /// present.
        /// </summary>
        [DataMember(IsRequired = false)]
        public string AuthoringToolID
        {
            get => authoringToolID;
            set => authoringToolID = value;
        }


        public string IfcGuid
        {
            get => ifcGuid;
            set => ifcGuid = value;
        }


        public string Color
        {
            get => color;
            set => color = value;
        }
    }


    /// <summary>
    /// Serves both SelectedElements and PeelingElements, and adds UniqueID as a third identifier
    /// beside the two that coloring entries carry.
    /// </summary>
    public class BoxCommentLocationModelComponent
    {
        string authoringToolID;
        string ifcGuid;
        string uniqueID;


        [DataMember(IsRequired = false)]
        public string AuthoringToolID
        {
            get => authoringToolID;
            set => authoringToolID = value;
        }


        public string IfcGuid
        {
            get => ifcGuid;
            set => ifcGuid = value;
        }


        public string UniqueID
        {
            get => uniqueID;
            set => uniqueID = value;
        }
    }
}
