/*
 * Plain mutable classes that carry drawing placement, drawing markup, model references,
 * enumeration items and export choices. Each public property reads or writes exactly one private
 * field, with no checks, conversion or side effects. DrawingInfo holds its vectors as
 * DrawingInfoVec3 objects, and DrawingMarkup holds its points as MarkupCoordinate objects, so
 * these classes nest. Properties can be set in any order. Nullable fields keep "not given" apart
 * from zero, while non-nullable ones fall back to the type default.
 */
namespace PluginCore.RPC
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    //
    // Contains information needed to map a Tekla drawing
    //
    public class DrawingInfo
    {
        private string _externalID;

        private string _levelExternalID;

        private string _name;

        private string _drawingNumber;

        /// <summary>
        /// A new instance starts with this flag false, so a drawing counts as unmapped until a
        /// caller sets Mapped to true.
        /// </summary>
        private bool _mapped;

        /// <summary>
        /// Nullable, so a missing elevation stays null and is not confused with an elevation of 0.
        /// </summary>
        private double? _originalElevation;

        /// <summary>
        /// Origin, UVec and VVec are null on a new instance. Their getters return the stored object
        /// itself, so changing X, Y or Z through a getter changes this DrawingInfo. Assigning one
        /// vector to two of these properties makes them share it.
        /// </summary>
        private DrawingInfoVec3 _origin;

        private DrawingInfoVec3 _uvec;

        private DrawingInfoVec3 _vvec;

        private string _discipline;

        private string _subDiscipline;

        /// <summary>
        /// Unless it is set, this field holds the enum's zero value, whichever member that is.
        /// </summary>
        private DrawingTypeEnum _type;

        /// <summary>
        /// Nullable, so a drawing with no known scale keeps null here rather than 0.
        /// </summary>
        private double? _scale;

        public string ExternalID
        {
            get { return this._externalID; }
            set { this._externalID = value; }
        }

        public string LevelExternalID
        {
            get { return this._levelExternalID; }
            set { this._levelExternalID = value; }
        }

        public string Name
        {
            get { return this._name; }
            set { this._name = value; }
        }

        public string DrawingNumber
        {
            get { return this._drawingNumber; }
            set { this._drawingNumber = value; }
        }

        public bool Mapped
        {
            get { return this._mapped; }
            set { this._mapped = value; }
        }

        public double? OriginalElevation
        {
            get { return this._originalElevation; }
            set { this._originalElevation = value; }
        }

        public DrawingInfoVec3 Origin
        {
            get { return this._origin; }
            set { this._origin = value; }
        }

        public DrawingInfoVec3 UVec
        {
            get { return this._uvec; }
            set { this._uvec = value; }
        }

        public DrawingInfoVec3 VVec
        {
            get { return this._vvec; }
            set { this._vvec = value; }
        }

        public string Discipline
        {
            get { return this._discipline; }
            set { this._discipline = value; }
        }

        public string SubDiscipline
        {
            get { return this._subDiscipline; }
            set { this._subDiscipline = value; }
        }

        public DrawingTypeEnum Type
        {
            get { return this._type; }
            set { this._type = value; }
        }

        /// <summary>
        /// Marked as not required, so a serialized message may leave Scale out, and the nullable
        /// type lets that absence remain null.
        /// </summary>
        [DataMember(IsRequired = false)]
        public double? Scale
        {
            get { return this._scale; }
            set { this._scale = value; }
        }
    }

    /// <summary>
    /// Holds three doubles that all start at 0, so a fresh instance is the point (0, 0, 0). Because
    /// it is a class, copying a reference shares one set of coordinates rather than copying the
    /// values.
    /// </summary>
    public class DrawingInfoVec3
    {
        private double _x;

        private double _y;

        private double _z;

        public double X
        {
            get { return this._x; }
            set { this._x = value; }
        }

        public double Y
        {
            get { return this._y; }
            set { this._y = value; }
        }

        public double Z
        {
            get { return this._z; }
            set { this._z = value; }
        }
    }

    //
    // Contains information needed to add a markup to a drawing
    //
    public class DrawingMarkup
    {
        /// <summary>
        /// Nullable, so a markup without an assigned ID is held as null rather than 0.
        /// </summary>
        private int? _id;

        private int? _masterID;

        /// <summary>
        /// Unlike the other file IDs in this class, this one is not nullable, so it reads 0 until
        /// it is set.
        /// </summary>
        private int _fSFileMasterID;

        private int? _fSFileUploadID;

        private int? _fSAreaFileRevisionID;

        private int? _markupSetID;

        /// <summary>
        /// Starts at the enum's zero value. No member of this class checks the shape type against
        /// the number of Coordinates.
        /// </summary>
        private BuildMarkupShapeTypeEnum _shapeType;

        /// <summary>
        /// Null until it is assigned. The setter keeps the caller's list instance, so later
        /// additions to that list show up here.
        /// </summary>
        private List<MarkupCoordinate> _coordinates;

        /// <summary>
        /// Nullable, so "no rotation given" is kept apart from a rotation of 0.
        /// </summary>
        private double? _rotation;

        /// <summary>
        /// Stored as whatever string the caller supplies. No format is enforced, and an unset color
        /// is null.
        /// </summary>
        private string _color;

        private string _label;

        private double? _fontSize;

        private double? _fontSizeMapspace;

        private MarkupCoordinate _labelPosition;

        private MarkupCoordinate _labelAttachmentPosition;

        /// <summary>
        /// The thickness pair is not nullable and defaults to 0, while font size and arrow head
        /// length are nullable and default to null.
        /// </summary>
        private double _lineThickness;

        private double _lineThicknessMapspace;

        private double? _arrowHeadLength;

        private double? _arrowHeadLengthMapspace;

        /// <summary>
        /// A MarkupCoordinate reference that stays null when no offset is supplied. The getter
        /// returns the same object that was stored.
        /// </summary>
        private MarkupCoordinate _measurementOffsetVec;

        /// <summary>
        /// Defaults to false for a newly created markup.
        /// </summary>
        private bool _published;

        private int? _pageNumber;

        private int? _stampFileID;

        /// <summary>
        /// Marked optional for serialization, so a message without an ID still deserializes and
        /// leaves ID null.
        /// </summary>
        [DataMember(IsRequired = false)]
        public int? ID
        {
            get { return this._id; }
            set { this._id = value; }
        }

        /// <summary>
        /// Also optional, and null when the incoming data omits it.
        /// </summary>
        [DataMember(IsRequired = false)]
        public int? MasterID
        {
            get { return this._masterID; }
            set { this._masterID = value; }
        }

        public int FSFileMasterID
        {
            get { return this._fSFileMasterID; }
            set { this._fSFileMasterID = value; }
        }

        public int? FSFileUploadID
        {
            get { return this._fSFileUploadID; }
            set { this._fSFileUploadID = value; }
        }

        public int? FSAreaFileRevisionID
        {
            get { return this._fSAreaFileRevisionID; }
            set { this._fSAreaFileRevisionID = value; }
        }

        public int? MarkupSetID
        {
            get { return this._markupSetID; }
            set { this._markupSetID = value; }
        }

        public BuildMarkupShapeTypeEnum ShapeType
        {
            get { return this._shapeType; }
            set { this._shapeType = value; }
        }

        public List<MarkupCoordinate> Coordinates
        {
            get { return this._coordinates; }
            set { this._coordinates = value; }
        }

        [DataMember(IsRequired=false)]
        public double? Rotation
        {
            get { return this._rotation; }
            set { this._rotation = value; }
        }

        [DataMember(IsRequired = false)]
        public string Color
        {
            get { return this._color; }
            set { this._color = value; }
        }

        [DataMember(IsRequired = false)]
        public string Label
        {
            get { return this._label; }
            set { this._label = value; }
        }
        [DataMember(IsRequired = false)]
        public double? FontSize
        {
            get { return this._fontSize; }
            set { this._fontSize = value; }
        }
        [DataMember(IsRequired = false)]
        public double? FontSizeMapspace
        {
            get { return this._fontSizeMapspace; }
            set { this._fontSizeMapspace = value; }
        }

        [DataMember(IsRequired = false)]
        public MarkupCoordinate LabelPosition
        {
            get { return this._labelPosition; }
            set { this._labelPosition = value; }
        }

        [DataMember(IsRequired = false)]
        public MarkupCoordinate LabelAttachmentPosition
        {
            get { return this._labelAttachmentPosition; }
            set { this._labelAttachmentPosition = value; }
        }

        public double LineThickness
        {
            get { return this._lineThickness; }
            set { this._lineThickness = value; }
        }
        public double LineThicknessMapspace
        {
            get { return this._lineThicknessMapspace; }
            set { this._lineThicknessMapspace = value; }
        }

        [DataMember(IsRequired = false)]
        public double? ArrowHeadLength
        {
            get { return this._arrowHeadLength; }
            set { this._arrowHeadLength = value; }
        }
        [DataMember(IsRequired = false)]
        public double? ArrowHeadLengthMapspace
        {
            get { return this._arrowHeadLengthMapspace; }
            set { this._arrowHeadLengthMapspace = value; }
        }

        [DataMember(IsRequired = false)]
        public MarkupCoordinate MeasurementOffsetVec
        {
            get { return this._measurementOffsetVec; }
            set { this._measurementOffsetVec = value; }
        }

        public bool Published
        {
            get { return this._published; }
            set { this._published = value; }
        }

        /// <summary>
        /// Nullable, so a markup with no page number holds null rather than 0.
        /// </summary>
        public int? pageNumber
        {
            get { return this._pageNumber; }
            set { this._pageNumber = value; }
        }

        /// <summary>
        /// Optional and nullable. A markup without a stamp file keeps null here.
        /// </summary>
        [DataMember(IsRequired = false)]
        public int? StampFileID
        {
            get { return this._stampFileID; }
            set { this._stampFileID = value; }
        }
    }

    //
    // Contains information needed to build a model
    //
    public class DrawingModelData
    {
        /// <summary>
        /// Both fields are references and start as null. The getter hands back the stored
        /// ViewBuildingModel object itself, not a copy.
        /// </summary>
        private ViewBuildingModel _buildingModel;

        private string _fragmentExternalID;

        public ViewBuildingModel BuildingModel
        {
            get { return this._buildingModel; }
            set { this._buildingModel = value; }
        }

        public string FragmentExternalID
        {
            get { return this._fragmentExternalID; }
            set { this._fragmentExternalID = value; }
        }
    }

    //
    // Contains information needed to edit a data tag
    //
    public class EnumerationItem
    {
        /// <summary>
        /// Nullable, so an item that is not tied to an extra object can hold null here.
        /// </summary>
        private int? _extraObjectID;

        /// <summary>
        /// Key, Value and Description are independent strings. Nothing here enforces that keys are
        /// unique or non-empty.
        /// </summary>
        private string _key;

        private string _value;

        private string _description;

        public int? ExtraObjectID
        {
            get { return this._extraObjectID; }
            set { this._extraObjectID = value; }
        }

        public string Key
        {
            get { return this._key; }
            set { this._key = value; }
        }

        public string Value
        {
            get { return this._value; }
            set { this._value = value; }
        }

        public string Description
        {
            get { return this._description; }
            set { this._description = value; }
        }
    }
    //
    // Add Hazard
    //
    public class EnumerationItemSafety
    {
        private string _key;

        private string _value;

        /// <summary>
        /// Starts at the enum's zero value unless a caller sets it.
        /// </summary>
        private SeverityEnum _severityLevel;

        /// <summary>
        /// Not nullable, so an item created without a parent reads 0.
        /// </summary>
        private int _parentID;

        public string Key
        {
            get { return this._key; }
            set { this._key = value; }
        }

        public string Value
        {
            get { return this._value; }
            set { this._value = value; }
        }
        public SeverityEnum SeverityLevel
        {
            get { return this._severityLevel; }
            set { this._severityLevel = value; }
        }
        public int ParentID
        {
            get { return this._parentID; }
            set { this._parentID = value; }
        }
    }

    /// <summary>
    /// The ID fields are ints that default to 0, and the name and message strings default to null.
    /// Nothing ties SelectedBuildingName to SelectedBuildingID, or SelectedModelName to
    /// SelectedModelID, so callers must set each pair together.
    /// </summary>
    public class ExportSettings
    {
        private int _selectedSiteID;

        private int _selectedBuildingID;

        private string _selectedBuildingName;

        private int _selectedModelID;

        private string _selectedModelName;

        /// <summary>
        /// A plain string that stays null until it is assigned.
        /// </summary>
        private string _modelConflictMessage;

        public int SelectedSiteID
        {
            get { return this._selectedSiteID; }
            set { this._selectedSiteID = value; }
        }

        public int SelectedBuildingID
        {
            get { return this._selectedBuildingID; }
            set { this._selectedBuildingID = value; }
        }

        public string SelectedBuildingName
        {
            get { return this._selectedBuildingName; }
            set { this._selectedBuildingName = value; }
        }

        public int SelectedModelID
        {
            get { return this._selectedModelID; }
            set { this._selectedModelID = value; }
        }

        public string SelectedModelName
        {
            get { return this._selectedModelName; }
            set { this._selectedModelName = value; }
        }

        public string ModelConflictMessage
        {
            get { return this._modelConflictMessage; }
            set { this._modelConflictMessage = value; }
        }
    }
}
