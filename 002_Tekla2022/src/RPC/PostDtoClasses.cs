/*
 * Plain data-transfer classes for the plugin's RPC layer. They carry image and photo uploads,
 * property values, system attribute mappings, remote file references, request context and
 * version-check responses. Every type is only get/set properties over private backing fields, with
 * no validation, conversion or cross-field logic, so a property returns exactly what was last
 * assigned, or the field's initial value if nothing was. Arrays and lists are stored by reference,
 * so a caller that changes a list or byte array after assigning it changes what the object holds.
 * Several members carry DataMember(IsRequired = false) to declare them optional.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;


namespace PluginCore.RPC
{
    /// <summary>
    /// Image upload payload: the raw bytes in Data, plus a metadata list, an image type, a file
    /// name and an optional BinaryStoreGuid. _Type has no initializer, so until it is set it holds
    /// the zero value of LocationImageTypeEnum.
    /// </summary>
    public class PostLocationImage
    {
        private List<KeyValueShared> _Metadata = null;
        private byte[] _Data = null;
        private LocationImageTypeEnum _Type;
        private string _FileName = null;
        private string _BinaryStoreGuid = null;


        public List<KeyValueShared> Metadata
        {
            get { return _Metadata; }
            set { _Metadata = value; }

        }
        

        /// <summary>
        /// The setter keeps the caller's array reference without copying it, so later writes to
        /// that array show through this property.
        /// </summary>
        public byte[] Data
        {
            get { return _Data; }
            set { _Data = value; }

        }

        public LocationImageTypeEnum Type
        {
            get { return _Type; }
            set { _Type = value; }

        }

        public string FileName
        {
            get { return _FileName; }
            set { _FileName = value; }

        }

        /// <summary>
        /// Declared optional, and left null unless assigned, because _BinaryStoreGuid starts as
        /// null.
        /// </summary>
        [DataMember(IsRequired = false)]
        public string BinaryStoreGuid
        {
            get { return _BinaryStoreGuid; }
            set { _BinaryStoreGuid = value; }
        }
    }

    /// <summary>
    /// Photo upload payload for a task: bytes and metadata together with attachment, upload and
    /// area-file-revision identifiers, an extension and a file name.
    /// </summary>
    public class PostTaskPhoto
    {
        private List<KeyValueShared> _Metadata = null;
        private byte[] _Data = null;
        private int _CommentRevisionAttachmentID;
        private string _Extension = null;
        private int? _UploadID = null;
        private int? _AreaFileRevisionID = null;
        private string _FileName = null;
        private string _BinaryStoreGuid = null;

        public List<KeyValueShared> Metadata
        {
            get { return _Metadata; }
            set { _Metadata = value; }

        }

        public byte[] Data
        {
            get { return _Data; }
            set { _Data = value; }

        }

        /// <summary>
        /// Although declared optional, this is a plain int, so an unset value reads 0 rather than
        /// null. Unlike UploadID and AreaFileRevisionID, a reader cannot tell "not given" apart
        /// from an explicit 0.
        /// </summary>
        [DataMember(IsRequired = false)]
        public int CommentRevisionAttachmentID
        {
            get { return _CommentRevisionAttachmentID; }
            set { _CommentRevisionAttachmentID = value; }
        }

        public string Extension
        {
            get { return _Extension; }
            set { _Extension = value; }

        }

        /// <summary>
        /// Nullable and initialised to null, so null means no upload ID was supplied.
        /// </summary>
        [DataMember(IsRequired = false)]
        public int? UploadID
        {
            get { return _UploadID; }
            set { _UploadID = value; }
        }

        [DataMember(IsRequired = false)]
        public int? AreaFileRevisionID
        {
            get { return _AreaFileRevisionID; }
            set { _AreaFileRevisionID = value; }
        }

        public string FileName
        {
            get { return _FileName; }
            set { _FileName = value; }
        }

        [DataMember(IsRequired = false)]
        public string BinaryStoreGuid
        {
            get { return _BinaryStoreGuid; }
            set { _BinaryStoreGuid = value; }
        }
    }

    /// <summary>
    /// Pairs a PropertyValue with its ViewPropertyDefinition and, when one was chosen, an
    /// EnumerationItem. Nothing here checks that the selected item or the value matches the
    /// definition.
    /// </summary>
    public class Property
    {
        private PropertyValue _Value;
        private ViewPropertyDefinition _Definition;
        private EnumerationItem _SelectedEnumerationItem = null;

        public PropertyValue Value
        {
            get { return _Value; }
            set { _Value = value; }
        }

        public ViewPropertyDefinition Definition
        {
            get { return _Definition; }
            set { _Definition = value; }
        }

        /// <summary>
        /// Starts as null, so a property with no enumeration selection leaves this null.
        /// </summary>
        public EnumerationItem SelectedEnumerationItem
        {
            get { return _SelectedEnumerationItem; }
            set { _SelectedEnumerationItem = value; }
        }
    }

    /// <summary>
    /// Holds one property value in several parallel forms: stored and display strings, typed date
    /// and date-time values, and a list of selections. Each is an independent field, so setting one
    /// never updates the others, and a producer must fill every form its consumer reads.
    /// </summary>
    public class PropertyValue
    {
        /// <summary>
        /// A plain int, so it reads 0 when never assigned.
        /// </summary>
        private int _MasterID;
        private string _Name;
        private string _StoredValue;
        private string _DisplayValue;
        private SimpleDate _DateValue;
        private SimpleDateTime _DateTimeValue;
        /// <summary>
        /// Defaults to null rather than an empty list, so code that enumerates ListSelectionValues
        /// must check for null first.
        /// </summary>
        private List<string> _ListSelectionValues = null;
        private string _InstanceID = null;

        public int MasterID
        {
            get { return _MasterID; }
            set { _MasterID = value; }
        }

        public string Name
        {
            get { return _Name; }
            set { _Name = value; }

        }

        public string StoredValue
        {
            get { return _StoredValue; }
            set { _StoredValue = value; }

        }

        public string DisplayValue
        {
            get { return _DisplayValue; }
            set { _DisplayValue = value; }

        }

        [DataMember(IsRequired = false)]
        public SimpleDate DateValue
        {
            get { return _DateValue; }
            set { _DateValue = value; }
        }

        [DataMember(IsRequired = false)]
        public SimpleDateTime DateTimeValue
        {
            get { return _DateTimeValue; }
            set { _DateTimeValue = value; }
        }

        [DataMember(IsRequired = false)]
        public List<string> ListSelectionValues
        {
            get { return _ListSelectionValues; }
            set { _ListSelectionValues = value; }
        }

        /// <summary>
        /// Optional and null by default. It is kept separate from MasterID, which is an int.
        /// </summary>
        [DataMember(IsRequired = false)]
        public string InstanceID
        {
            get { return _InstanceID; }
            set { _InstanceID = value; }
        }
    }

    /// <summary>
    /// Mapping record for a system attribute: target type, layer field ID, match and column names,
    /// a display name, an attribute type and the name that was matched. No member derives from
    /// another, so MatchName and MatchedAttributeName can disagree unless the code that fills them
    /// keeps them aligned.
    /// </summary>
    public class RPC_SystemAttribute
    {
        private string _TargetType;
        private int _LayerFieldID;
        private string _MatchName;
        private string _ColumnName;
        private string _Name;

        private RPC_SystemAttributeTypeEnum _Type;
        private string _MatchedAttributeName;

        public string TargetType
        {
            get { return _TargetType; }
            set { _TargetType = value; }

        }

        /// <summary>
        /// Reads 0 until assigned, since it is a non-nullable int.
        /// </summary>
        public int LayerFieldID
        {
            get { return _LayerFieldID; }
            set { _LayerFieldID = value; }

        }

        public string MatchName
        {
            get { return _MatchName; }
            set { _MatchName = value; }

        }

        public string ColumnName
        {
            get { return _ColumnName; }
            set { _ColumnName = value; }

        }

        public string Name
        {
            get { return _Name; }
            set { _Name = value; }

        }

        public RPC_SystemAttributeTypeEnum Type
        {
            get { return _Type; }
            set { _Type = value; }

        }

        public string MatchedAttributeName
        {
            get { return _MatchedAttributeName; }
            set { _MatchedAttributeName = value; }

        }
    }

    /// <summary>
    /// Reference to a file held elsewhere: name, absolute and relative URLs, an upload ID, an S3
    /// file ID, a thumbnail URL and an optional property description field ID. FileUrl and
    /// RelativeFileUrl are stored separately, and neither is computed from the other.
    /// </summary>
    public class RemoteDescriptionFile
    {
        private string _FileName;
        private string _FileUrl;
        private string _RelativeFileUrl;
        private int? _UploadID = null;
        private string _S3FileID = null;
        private string _ThumbnailUrl = null;
        /// <summary>
        /// No initializer is needed, because an int? field defaults to null. That matches
        /// _UploadID's explicit null.
        /// </summary>
        private int? _PropertyDescriptionFieldID;

        
        public string FileName
        {
            get { return _FileName; }
            set { _FileName = value; }

        }

        public string FileUrl
        {
            get { return _FileUrl; }
            set { _FileUrl = value; }

        }

        public string RelativeFileUrl
        {
            get { return _RelativeFileUrl; }
            set { _RelativeFileUrl = value; }

        }

        public int? UploadID
        {
            get { return _UploadID; }
            set { _UploadID = value; }

        }

        public string S3FileID
        {
            get { return _S3FileID; }
            set { _S3FileID = value; }

        }


        public string ThumbnailUrl
        {
            get { return _ThumbnailUrl; }
            set { _ThumbnailUrl = value; }

        }

        [DataMember(IsRequired = false)]
        public int? PropertyDescriptionFieldID
        {
            get { return _PropertyDescriptionFieldID; }
            set { _PropertyDescriptionFieldID = value; }
        }

    }

    /// <summary>
    /// Context sent with a request: authentication string, module, client software name, version
    /// and display version, mobile platform, a parsed client version, URL, customer ID and request
    /// method names.
    /// </summary>
    public class RequestInfo
    {
        /// <summary>
        /// Kept as a plain string and passed through unchanged; this class does no parsing or
        /// checking of it.
        /// </summary>
        private string _Authentication;
        private CalbedexFmModuleEnum _Module;
        private string _ClientSoftwareName;
        private string _ClientSoftwareVersion;
        private string _ClientSoftwareDisplayVersion = null;
        private string _MobilePlatform = null;


        /// <summary>
        /// Independent of the ClientSoftwareVersion string. Assigning either one leaves the other
        /// as it was, and this field stays null unless set.
        /// </summary>
        private VersionParser _ClientVersion = null;

        private string _Url;
        private string _CustomerId;
        /// <summary>
        /// Both method-name fields start null and are declared optional, so a request may carry
        /// neither, one or both.
        /// </summary>
        private string _FullRequestMethodName = null;
        private string _ShortRequestMethodName = null;


        public string Authentication
        {
            get { return _Authentication; }
            set { _Authentication = value; }
        }

        public CalbedexFmModuleEnum Module
        {
            get { return _Module; }
            set { _Module = value; }

        }

        public string ClientSoftwareName
        {
            get { return _ClientSoftwareName; }
            set { _ClientSoftwareName = value; }

        }

        public string ClientSoftwareVersion
        {
            get { return _ClientSoftwareVersion; }
            set { _ClientSoftwareVersion = value; }

        }

        [DataMember(IsRequired = false)]
        public string ClientSoftwareDisplayVersion
        {
            get { return _ClientSoftwareDisplayVersion; }
            set { _ClientSoftwareDisplayVersion = value; }

        }

        [DataMember(IsRequired = false)]
        public string MobilePlatform
        {
            get { return _MobilePlatform; }
            set { _MobilePlatform = value; }

        }

    
        
        [DataMember(IsRequired = false)]
        public VersionParser ClientVersion
        {
            get { return _ClientVersion; }
            set { _ClientVersion = value; }

        }

        public string Url
        {
            get { return _Url; }
            set { _Url = value; }

        }

        public string CustomerId
        {
            get { return _CustomerId; }
            set { _CustomerId = value; }
        }

        [DataMember(IsRequired = false)]
        public string FullRequestMethodName
        {
            get { return _FullRequestMethodName; }
            set { _FullRequestMethodName = value; }
        }

        [DataMember(IsRequired = false)]
        public string ShortRequestMethodName
        {
            get { return _ShortRequestMethodName; }
            set { _ShortRequestMethodName = value; }
        }
    }


    /// <summary>
    /// Pairs one elevation with an external ID. The fields have no access modifier, which makes
    /// them private by C# default.
    /// </summary>
    public class ResponseLevelsElevationMapping
    {
        double _Elevation;
        string _ExternalID;

        public double Elevation
        {
            get { return _Elevation; }
            set { _Elevation = value; }

        }

        public string ExternalID
        {
            get { return _ExternalID; }
            set { _ExternalID = value; }

        }
    }

    /// <summary>
    /// Result of a client version check. An ExtraInformation string accompanies the two flags, and
    /// it is null until set.
    /// </summary>
    public class ResponseVersionInfo
    {
        /// <summary>
        /// Both flags start false. A response built without setting them therefore reports the
        /// version as not valid and no newer version available.
        /// </summary>
        bool _VersionValid = false;
        bool _NewVersionAvailable = false;
        string _ExtraInformation;


        public bool VersionValid
        {
            get { return _VersionValid; }
            set { _VersionValid = value; }
        }

        public bool NewVersionAvailable
        {
            get { return _NewVersionAvailable; }
            set { _NewVersionAvailable = value; }
        }

        public string ExtraInformation
        {
            get { return _ExtraInformation; }
            set { _ExtraInformation = value; }
        }
    }

}
