/*
 * Holds the data for one box comment's viewpoint. This covers the camera placement (view point,
 * direction, up vector, field of view, aspect ratio, scale and projection type), clipping planes,
 * and component lists for selection, peeling and colouring. It also holds a snapshot image with
 * its cache path, and building and branch identifiers. Every class here is a plain mutable
 * container with backing fields and no validation, so any property stays at its default until a
 * caller sets it. Components and colour entries identify a component by an authoring tool ID and
 * an IFC GUID, and the component class adds a unique ID.
 */
using Calbedex.Api.Objects.Postie;
using Calbedex.Plugins.Core.Client.Shared.Models;

using System;
using System.Collections.Generic;

namespace Calbedex.Plugins.Core.Comments.Models
{
    public class BoxCommentLocationModel
    {
        private string _guid;
        private PostLocationImage _snapshot;
        private string _snapshotCachePath;
        /// <summary>
        /// Nullable, so an unset index can be told apart from an index of 0.
        /// </summary>
        private int? _index;
        private Vector3D _viewPoint;
        private Vector3D _direction;
        private Vector3D _upVector;
        /// <summary>
        /// Nullable, unlike the field of view below, which reads 0.0 when it is never assigned.
        /// </summary>
        private double? _aspectRatio;
        private double _fieldOfView;
        /// <summary>
        /// Nullable, so a missing scale stays distinguishable from a real value of 0.
        /// </summary>
        private double? _viewToWorldScale;
        /// <summary>
        /// When not assigned, this holds the enum member whose underlying value is zero.
        /// </summary>
        private ProjectionType _cameraProjectionType;
        /// <summary>
        /// None of the four lists is created here, so a new instance has null lists rather than
        /// empty ones, and readers must test for null before iterating.
        /// </summary>
        private List<BoxCommentLocationModelComponent> _selectedElements;
        private List<BoxCommentLocationModelClippingPlane> _clippingPlanes;
        private List<BoxCommentLocationModelComponent> _peelingElements;
        private List<BoxCommentLocationModelColoring> _colorMappings;
        /// <summary>
        /// Reads false unless a caller sets it.
        /// </summary>
        private bool _elementsDefaultHidden;
        private string _excessiveBcfComponentsMessage;
        /// <summary>
        /// Both building IDs are nullable, so a model can exist with no building reference at all.
        /// </summary>
        private LongId? _buildingID;
        private LongId? _buildingBaseID;
        private string _branchName;
        private ViewLocationState _locationState;

        /// <summary>
        /// A plain string rather than System.Guid, so nothing here checks its format.
        /// </summary>
        public string Guid
        {
            get { return _guid; }
            set { _guid = value; }
        }
        public PostLocationImage Snapshot
        {
            get { return _snapshot; }
            set { _snapshot = value; }
        }
        public string SnapshotCachePath
        {
            get { return _snapshotCachePath; }
            set { _snapshotCachePath = value; }
        }
        public int? Index
        {
            get { return _index; }
            set { _index = value; }
        }
        public Vector3D ViewPoint
        {
            get { return _viewPoint; }
            set { _viewPoint = value; }
        }
        public Vector3D Direction
        {
            get { return _direction; }
            set { _direction = value; }
        }

        public Vector3D UpVector
        {
            get { return _upVector; }
            set { _upVector = value; }
        }
        public double? AspectRatio
        {
            get { return _aspectRatio; }
            set { _aspectRatio = value; }
        }
        public double FieldOfView
        {
            get { return _fieldOfView; }
            set { _fieldOfView = value; }
        }
        public double? ViewToWorldScale
        {
            get { return _viewToWorldScale; }
            set { _viewToWorldScale = value; }
        }
        public ProjectionType CameraProjectionType
        {
            get { return _cameraProjectionType; }
            set { _cameraProjectionType = value; }
        }
        public List<BoxCommentLocationModelClippingPlane> ClippingPlanes
        {
            get { return _clippingPlanes; }
            set { _clippingPlanes = value; }
        }
        public List<BoxCommentLocationModelComponent> SelectedElements
        {
            get { return _selectedElements; }
            set { _selectedElements = value; }
        }
        public List<BoxCommentLocationModelColoring> ColorMappings
        {
            get { return _colorMappings; }
            set { _colorMappings = value; }
        }
        public List<BoxCommentLocationModelComponent> PeelingElements
        {
            get { return _peelingElements; }
            set { _peelingElements = value; }
        }
        public bool ElementsDefaultHidden
        {
            get { return _elementsDefaultHidden; }
            set { _elementsDefaultHidden = value; }
        }
        public string ExcessiveBcfComponentsMessage
        {
            get { return _excessiveBcfComponentsMessage; }
            set { _excessiveBcfComponentsMessage = value; }
        }
        public LongId? BuildingID
        {
            get { return _buildingID; }
            set { _buildingID = value; }
        }
        public LongId? BuildingBaseID
        {
            get { return _buildingBaseID; }
            set { _buildingBaseID = value; }
        }
        public string BranchName
        {
            get { return _branchName; }
            set { _branchName = value; }
        }
        public ViewLocationState LocationState
        {
            get { return _locationState; }
            set { _locationState = value; }
        }
    }

    /// <summary>
    /// A clipping plane given by a location point and a direction vector, both stored exactly as
    /// given, with no normalisation and no null check.
    /// </summary>
    public class BoxCommentLocationModelClippingPlane
    {
        private Vector3D _location;
        private Vector3D _direction;

        public Vector3D Location
        {
            get { return _location; }
            set { _location = value; }
        }
        public Vector3D Direction
        {
            get { return _direction; }
            set { _direction = value; }
        }
    }
    /// <summary>
    /// One colour override for a component, with the colour kept as an unparsed string whose format
    /// this class does not check.
    /// </summary>
    public class BoxCommentLocationModelColoring
    {
        private string _authoringToolID;
        private string _ifcGuid;
        private string _color;

        /// <summary>
        /// The authoring tool guid of the component.
        /// </summary>
        public string AuthoringToolID
        {
            get { return _authoringToolID; }
            set { _authoringToolID = value; }
        }
        /// <summary>
        /// The IFC guid of the component.
        /// </summary>
        public string IfcGuid
        {
            get { return _ifcGuid; }
            set { _ifcGuid = value; }
        }
        public string Color
        {
            get { return _color; }
            set { _color = value; }
        }
    }
    /// <summary>
    /// Carries the same two identifiers as the colouring entry, without a colour but with an added
    /// UniqueID. The location model uses this type for both its selected and peeled element lists.
    /// </summary>
    public class BoxCommentLocationModelComponent
    {
        private string _authoringToolID;
        private string _ifcGuid;
        private string _uniqueID;

        public string AuthoringToolID
        {
            get { return _authoringToolID; }
            set { _authoringToolID = value; }
        }
        /// <summary>
        /// The IFC guid of the component.
        /// </summary>
        public string IfcGuid
        {
            get { return _ifcGuid; }
            set { _ifcGuid = value; }
        }
        public string UniqueID
        {
            get { return _uniqueID; }
            set { _uniqueID = value; }
        }
    }
}
