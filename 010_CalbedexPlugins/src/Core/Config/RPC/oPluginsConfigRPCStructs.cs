/*
 * Plain data holders, grouped under an RPC namespace, for box limits, a building model selection
 * with an optional message, a building's status, the sheets, views and rooms chosen for a drawing
 * export, a drawing's placement and labels, and the site, building and model picked for an export.
 * Each property only reads or assigns its private backing field, with no validation, copying or
 * cross-field logic. A member that is never assigned keeps its runtime default: references are
 * null, numbers are zero and flags are false.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calbedex.Plugins.Core.RPC
{
    /// <summary>
    /// Box given as a minimum and maximum on each of X, Y and Z. No setter checks that a minimum is
    /// at most its maximum, so XMin 10 with XMax 0 is stored exactly as given.
    /// </summary>
    public class AppAABB
    {
        private double _xMin;
        private double _xMax;
        private double _yMin;
        private double _yMax;
        private double _zMin;
        private double _zMax;

        public double XMin
        {
            get { return _xMin; }
            set { _xMin = value; }
        }

        public double XMax
        {
            get { return _xMax; }
            set { _xMax = value; }
        }

        public double YMin
        {
            get { return _yMin; }
            set { _yMin = value; }
        }

        public double YMax
        {
            get { return _yMax; }
            set { _yMax = value; }
        }

        public double ZMin
        {
            get { return _zMin; }
            set { _zMin = value; }
        }

        public double ZMax
        {
            get { return _zMax; }
            set { _zMax = value; }
        }

    }

    /// <summary>
    /// Pairs a building model's external ID with a flag, message text and title; ShowMsgBox is
    /// false on a new instance.
    /// </summary>
    public class BuildingModelSelection
    {
        private string _buildingModelExternalId;
        private bool _showMsgBox;
        private string _displayMessage;
        private string _title;

        public string BuildingModelExternalId
        {
            get { return _buildingModelExternalId; }
            set { _buildingModelExternalId = value; }
        }

        public bool ShowMsgBox
        {
            get { return _showMsgBox; }
            set { _showMsgBox = value; }
        }

        public string DisplayMessage
        {
            get { return _displayMessage; }
            set { _displayMessage = value; }
        }

        public string Title
        {
            get { return _title; }
            set { _title = value; }
        }

    }

    /// <summary>
    /// Name, status and detail text for a building, plus a numeric site rights ID.
    /// </summary>
    public class BuildingStatus
    {
        private string _name;
        /// <summary>
        /// Until it is assigned, Status holds the enum member whose underlying value is zero.
        /// </summary>
        private BuildingStatusEnum _status;
        private string _statusDetail;
        /// <summary>
        /// A plain int, so an unset value reads as 0 and cannot be told apart from a real ID of 0.
        /// </summary>
        private int _siteRightsID;

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public BuildingStatusEnum Status
        {
            get { return _status; }
            set { _status = value; }
        }

        public string StatusDetail
        {
            get { return _statusDetail; }
            set { _statusDetail = value; }
        }

        public int SiteRightsID
        {
            get { return _siteRightsID; }
            set { _siteRightsID = value; }
        }

    }

    /// <summary>
    /// No list is created here. Sheets, Views and Rooms stay null until a caller assigns them, so
    /// code that iterates them must check for null first.
    /// </summary>
    public class DrawingExportSettings
    {
        private ViewBuildingModel _buildingModel;
        private List<ViewFragment> _sheets;
        private List<ViewFragment> _views;
        private List<ViewRoom> _rooms;

        public ViewBuildingModel BuildingModel
        {
            get { return _buildingModel; }
            set { _buildingModel = value; }
        }

        public List<ViewFragment> Sheets
        {
            get { return _sheets; }
            set { _sheets = value; }
        }

        public List<ViewFragment> Views
        {
            get { return _views; }
            set { _views = value; }
        }

        /// <summary>
        /// Rooms is the only member of this class with a DataMember attribute, and that attribute
        /// marks it as not required.
        /// </summary>
        [DataMember(IsRequired = false)]
        public List<ViewRoom> Rooms
        {
            get { return _rooms; }
            set { _rooms = value; }
        }

    }

    /// <summary>
    /// Describes one drawing: its identifiers, whether it is mapped, a placement made of an origin
    /// point and two direction vectors, and discipline, type and scale values.
    /// </summary>
    public class DrawingInfo
    {
        private string _externalID;
        private string _levelExternalID;
        private string _name;
        private string _drawingNumber;
        private bool _mapped;
        /// <summary>
        /// Nullable, so null means no original elevation, which differs from an elevation of 0.
        /// </summary>
        private double? _originalElevation;
        /// <summary>
        /// Origin, UVec and VVec stay null until assigned. Nothing here checks that UVec and VVec
        /// are nonzero or differ from each other.
        /// </summary>
        private DrawingInfoVec3 _origin;
        private DrawingInfoVec3 _uVec;
        private DrawingInfoVec3 _vVec;
        private string _discipline;
        private string _subDiscipline;
        private DrawingTypeEnum _type;
        private double? _scale;

        public string ExternalID
        {
            get { return _externalID; }
            set { _externalID = value; }
        }

        public string LevelExternalID
        {
            get { return _levelExternalID; }
            set { _levelExternalID = value; }
        }

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public string DrawingNumber
        {
            get { return _drawingNumber; }
            set { _drawingNumber = value; }
        }

        public bool Mapped
        {
            get { return _mapped; }
            set { _mapped = value; }
        }

        public double? OriginalElevation
        {
            get { return _originalElevation; }
            set { _originalElevation = value; }
        }

        public DrawingInfoVec3 Origin
        {
            get { return _origin; }
            set { _origin = value; }
        }

        public DrawingInfoVec3 UVec
        {
            get { return _uVec; }
            set { _uVec = value; }
        }

        public DrawingInfoVec3 VVec
        {
            get { return _vVec; }
            set { _vVec = value; }
        }

        public string Discipline
        {
            get { return _discipline; }
            set { _discipline = value; }
        }

        public string SubDiscipline
        {
            get { return _subDiscipline; }
            set { _subDiscipline = value; }
        }

        public DrawingTypeEnum Type
        {
            get { return _type; }
            set { _type = value; }
        }

        /// <summary>
        /// Nullable like OriginalElevation, and marked not required in the same way as
        /// DrawingExportSettings.Rooms.
        /// </summary>
        [DataMember(IsRequired = false)]
        public double? Scale
        {
            get { return _scale; }
            set { _scale = value; }
        }
    }

    /// <summary>
    /// Mutable vector of three doubles that starts at (0, 0, 0). Because it is a class, two members
    /// assigned the same instance both see a change made through either one.
    /// </summary>
    public class DrawingInfoVec3
    {
        private double _x;
        private double _y;
        private double _z;

        public double X
        {
            get { return _x; }
            set { _x = value; }
        }

        public double Y
        {
            get { return _y; }
            set { _y = value; }
        }

        public double Z
        {
            get { return _z; }
            set { _z = value; }
        }

    }

    /// <summary>
    /// Links a building model to one fragment's external ID; both stay null until set.
    /// </summary>
    public class DrawingModelData
    {
        private ViewBuildingModel _buildingModel;
        private string _fragmentExternalID;

        public ViewBuildingModel BuildingModel
        {
            get { return _buildingModel; }
            set { _buildingModel = value; }
        }

        public string FragmentExternalID
        {
            get { return _fragmentExternalID; }
            set { _fragmentExternalID = value; }
        }

    }

    /// <summary>
    /// Records the site, building and model picked for an export by numeric ID, the building and
    /// model names, and a message about a model conflict.
    /// </summary>
    public class ExportSettings
    {
        /// <summary>
        /// Every ID here defaults to 0, so a new instance cannot tell an unset ID from an ID of 0.
        /// </summary>
        private int _selectedSiteID;
        private int _selectedBuildingID;
        private string _selectedBuildingName;
        private int _selectedModelID;
        private string _selectedModelName;
        private string _modelConflictMessage;

        public int SelectedSiteID
        {
            get { return _selectedSiteID; }
            set { _selectedSiteID = value; }
        }

        public int SelectedBuildingID
        {
            get { return _selectedBuildingID; }
            set { _selectedBuildingID = value; }
        }

        public string SelectedBuildingName
        {
            get { return _selectedBuildingName; }
            set { _selectedBuildingName = value; }
        }

        public int SelectedModelID
        {
            get { return _selectedModelID; }
            set { _selectedModelID = value; }
        }

        public string SelectedModelName
        {
            get { return _selectedModelName; }
            set { _selectedModelName = value; }
        }

        public string ModelConflictMessage
        {
            get { return _modelConflictMessage; }
            set { _modelConflictMessage = value; }
        }

    }
}
