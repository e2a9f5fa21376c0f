using System;
using System.Collections.Generic;
using System.Linq;

//////////////////////////////////////////////////////////////////////////
/// Property instance for tables, reports and exports                  ////
/////   INTERNAL MODEL DEFINITION                                     ////
//////////////////////////////////////////////////////////////////////////

namespace PluginCore.RPC
{
    /// <summary>
    /// Definition for Remote View Perperty; definition used for connecting property with remote API.
    /// It servers as a link between the plugin and remote servers
    /// </summary>
    public class ViewPropertyDefinition
    {
        /// <summary>
        /// Backing Field for <see cref="ID"/> property
        /// </summary>
        private int _ID;
        /// Backing Field for <see cref="MasterID"/> property
        private int _masterID;
        /// <summary>
        /// Backing Field for <see cref="ParentMasterID"/> property
        /// </summary>
        private int _parentMasterID;
        /// <summary>
        /// Backing Field for <see cref="CommitLogID"/> property
        /// </summary>
        private int _commitLogID;
        /// <summary>
        /// Backing Field for <see cref="ProjectTemplateID"/> property
        /// </summary>
        private int _projectTemplateID;
        /// <summary>
        /// Backing Field for <see cref="Name"/> property
        /// </summary>
        private string _name;
        /// <summary>
        /// Backing Field for <see cref="IsDeleted"/> property
        /// </summary>
        private bool _isDeleted;
        /// <summary>
        /// Backing Field for <see cref="IsActive"/> property
        /// </summary>
        private bool _isActive;
        /// <summary>
        /// Backing Field for <see cref="IsVariable"/> property
        /// </summary>
        private bool _isVariable;
        /// <summary>
        /// Backing Field for <see cref="ValueType"/> property
        /// </summary>
        private PropertyTypeEnum _valueType;
        /// <summary>
        /// Backing Field for <see cref="Usage"/> property
        /// </summary>
        private PropertyUsageEnum _usage;
        /// <summary>
        /// Backing Field for <see cref="ValueDefinition"/> property
        /// </summary>
        private string _valueDefinition;
        /// <summary>
        /// Backing Field for <see cref="Order"/> property
        /// </summary>
        private int _order;
        /// <summary>
        /// Backing Field for <see cref="TypeID"/> property
        /// </summary>
        private int? _typeID;
        /// <summary>
        /// Backing Field for <see cref="TenderID"/> property
        /// </summary>
        private int? _tenderID;
        /// <summary>
        /// Backing Field for <see cref="NamingElementID"/> property
        /// </summary>
        private int? _namingElementID;
        /// <summary>
        /// Backing Field for <see cref="PaymentAgreementID"/> property
        /// </summary>
        private int? _paymentAgreementID;
        /// <summary>
        /// Backing Field for <see cref="LegacyID"/> property
        /// </summary>
        private string _legacyID;
        /// <summary>
        /// Backing Field for <see cref="MatchName"/> property
        /// </summary>
        private string _matchName;
        /// <summary>
        /// Backing Field for <see cref="EnumListItems"/> property
        /// </summary>
        private List<EnumerationItem> _enumListItems;
        /// <summary>
        /// Backing Field for <see cref="EnumListItemsSafety"/> property
        /// </summary>
        private List<EnumerationItemSafety> _enumListItemsSafety;
        /// <summary>
        /// Backing Field for <see cref="DefaultValue"/> property
        /// </summary>
        private string _defaultValue;
        /// <summary>
        /// Backing Field for <see cref="ColumnInCOBie"/> property
        /// </summary>
        private int _columnInCOBie;
        /// <summary>
        /// Backing Field for <see cref="ProjectID"/> property
        /// </summary>
        private int? _projectID;
        /// <summary>
        /// Backing Field for <see cref="NameInCOBie"/> property
        /// </summary>
        private string _nameInCOBie;
        /// <summary>
        /// Backing Field for <see cref="IsRequired"/> property
        /// </summary>
        private bool _isRequired;
        /// <summary>
        /// Backing Field for <see cref="IsRequiredOnClose"/> property
        /// </summary>
        private bool _isRequiredOnClose;
        /// <summary>
        /// Backing Field for <see cref="SummationEnabled"/> property
        /// </summary>
        private bool _summationEnabled;
        /// <summary>
        /// Backing Field for <see cref="ContainsCorruptData"/> property
        /// </summary>
        private bool _containsCorruptData;
        /// <summary>
        /// Backing Field for <seealso cref="TenderType"/> property
        /// </summary>
        private TenderPropertyTypeEnum _tenderType;
        /// <summary>
        /// Backing Field for <seealso cref="IsSelected"/> property
        /// </summary>
        private bool _isSelected;
        /// <summary>
        /// Backing Field for <seealso cref="Description"/> property
        /// </summary>
        private string _description;
        /// <summary>
        /// Backing Field for <seealso cref="DescriptionFiles"/> property
        /// </summary>
        private List<RemoteDescriptionFile> _descriptionFiles;
        /// <summary>
        /// Backing Field for <see cref="isRequiredAtHandover"/> property
        /// </summary>
        private bool _isRequiredAtHandover;
        /// <summary>
        /// Backing Field for <see cref="ColumnWidth"/> property
        /// </summary>
        private int _columnWidth;
        /// <summary>
        /// Backing Field for <see cref="ShowInList"/> property
        /// </summary>
        private bool _showInList;
        /// <summary>
        /// Backing Field for <see cref="IsHardcoded"/> property
        /// </summary>
        private bool _isHardcoded;
        /// <summary>
        /// Backing Field for <see cref="CanBeDeleted"/> property
        /// </summary>
        private bool _canBeDeleted;
        /// <summary>
        /// Backing Field for <see cref="IsSystemProperty"/> property
        /// </summary>
        private bool _isSystemProperty;
        
        private bool _isImportable;
        /// <summary>
        /// Backing Field for <see cref="EnabledOnDrawings"/> property
        /// </summary>
        private bool _enabledOnDrawings;
        /// <summary>
        /// Backing Field for <see cref="EnabledOnDocuments"/> property
        /// </summary>
        private bool _enabledOnDocuments;
        /// <summary>
        /// Backing Field for <see cref="EnabledOnModels"/> property
        /// </summary>
        private bool _enabledOnModels;
        /// <summary>
        /// Backing Field for <see cref="RequiredOnDrawings"/> property
        /// </summary>
        private bool _requiredOnDrawings;
        /// <summary>
        /// Backing Field for <see cref="RequiredOnDocuments"/> property
        /// </summary>
        private bool _requiredOnDocuments;
        /// <summary>
        /// Backing Field for <see cref="RequiredOnModels"/> property
        /// </summary>
        private bool _requiredOnModels;
        /// <summary>
        /// Backing Field for <see cref="ConditionValues"/> property
        /// </summary>
        private List<string> _conditionValues;
        /// <summary>
        /// Backing Field for where this instance is children for <see cref="Children"/> property
        /// </summary>
        private List<ViewPropertyDefinition> _children;
        /// <summary>
        /// Backing Field for <see cref="CopiedFromMasterID"/> property
        /// </summary>
        private int? _copiedFromMasterID;
        /// <summary>
        /// Backing Field for <see cref="UnitType"/> property
        /// </summary>
        private UnitTypeEnum _unitType;
        /// <summary>
        /// Backing Field for <see cref="CustomUnit"/> property
        /// </summary>
        private string _customUnit;
        /// <summary>
        /// Unique identification for the entity object
        /// </summary>
        public int ID { get => _ID; set => _ID = value; }
        /// <summary>
        /// Server representation for the ID property <see cref="ID"/>
        /// </summary>
        public int MasterID { get => _masterID; set => _masterID = value; }
        /// <summary>
        /// Server reference to parent defintion <see cref="MasterID"/>; used for extensions
        /// </summary>
        public int ParentMasterID { get => _parentMasterID; set => _parentMasterID = value; }
        /// <summary>
        /// Server reference to the last version of the item
        /// </summary>
        public int CommitLogID { get => _commitLogID; set => _commitLogID = value; }
        /// <summary>
        /// Server reference to project level owner
        /// </summary>
        public int ProjectTemplateID { get => _projectTemplateID; set => _projectTemplateID = value; }
        /// <summary>
        /// Meaningful name definition for property
        /// </summary>
        public string Name { get => _name; set => _name = value; }
        /// <summary>
        /// Bool flag to indicate report that this has been deleted
        /// </summary>
        public bool IsDeleted { get => _isDeleted; set => _isDeleted = value; }
        /// <summary>
        /// !!Do not use
        /// </summary>
        public bool IsActive { get => _isActive; set => _isActive = value; }
        /// <summary>
        /// Source for variable types
        /// where should the value come from
        /// </summary>
        public bool IsVariable { get => _isVariable; set => _isVariable = value; }
        /// <summary>
        /// Value type that is produced by this property
        /// </summary>
        public PropertyTypeEnum ValueType { get => _valueType; set => _valueType = value; }
        /// <summary>
        /// Ability of the property to define the value in relation to targeted object
        /// </summary>
        public PropertyUsageEnum Usage { get => _usage; set => _usage = value; }
        /// <summary>
        /// !!Do not use
        /// </summary>
        public string ValueDefinition { get => _valueDefinition; set => _valueDefinition = value; }
        /// <summary>
        /// Order importance of a property in a report or table
        /// </summary>
        public int Order { get => _order; set => _order = value; }
        /// <summary>
        /// 3 digit code defining the type of property (LMER). !!only 1 usage per 1 project for a tender
        /// </summary>
        public int? TypeID { get => _typeID; set => _typeID = value; }
        /// <summary>
        /// 3 digit code defining the tender of a property (GAG). !!only 1 usage per 1 project
        /// </summary>
        public int? TenderID { get => _tenderID; set => _tenderID = value; }
        /// <summary>
        /// Naming element property id <see cref="LibraryEngine.DataModels.NamingGroup"/> <see cref="LibraryEngine.DataModels.NamingElement"/>
        /// </summary>
        public int? NamingElementID { get => _namingElementID; set => _namingElementID = value; }
        /// <summary>
        /// Payment agreement property indication <see cref="LibraryEngine.DataModels.PaymentAgreement"/>
        /// </summary>
        public int? PaymentAgreementID { get => _paymentAgreementID; set => _paymentAgreementID = value; }
        /// <summary>
        /// String item to indicate foreign system code reserved for system export and integration;
        /// </summary>
        public string LegacyID { get => _legacyID; set => _legacyID = value; }
        /// <summary>
        /// !!OBSOLOTE!! Property name. User can change this value and it does not refect on property as ID
        /// </summary>
        public string MatchName { get => _matchName; set => _matchName = value; }
        /// <summary>
        /// Enumeration list items <see cref="EnumerationItem.EnumerationListID"/>
        /// </summary>
        public List<EnumerationItem> EnumListItems { get => _enumListItems; set => _enumListItems = value; }
        /// <summary>
        /// Enumeration list items preventing infinite loop caused ParentReferanceHandler <see cref="EnumerationItemSafety.EnumerationListID"/>
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = false)]
        public List<EnumerationItemSafety> EnumListItemsSafety { get => _enumListItemsSafety; set => _enumListItemsSafety = value; }
        /// <summary>
        /// Default value to be sent in case of insertion of empty value
        /// </summary>
        public string DefaultValue { get => _defaultValue; set => _defaultValue = value; }
        /// <summary>
        /// !OBSOLOTE!
        /// </summary>
        public int ColumnInCOBie { get => _columnInCOBie; set => _columnInCOBie = value; }
        /// <summary>
        /// Shared Project reference property just numeric property <see cref="LibraryEngine.DataModels.Project"/> - not yet in use
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = false)]
        public int? ProjectID { get => _projectID; set => _projectID = value; }
        /// <summary>
        /// Alias name
        /// </summary>
        public string NameInCOBie { get => _nameInCOBie; set => _nameInCOBie = value; }
        /// <summary>
        /// Defines property that is required for project <see cref="LibraryEngine.DataModels.Project"/>
        /// </summary>
        public bool IsRequired { get => _isRequired; set => _isRequired = value; }
        /// <summary>
        /// Defines property that should be always added upon project close or validation <see cref="LibraryEngine.DataModels.Project"/>
        /// </summary>
        public bool IsRequiredOnClose { get => _isRequiredOnClose; set => _isRequiredOnClose = value; }
        /// <summary>
        /// Defines if property value can be sumarized together <see cref="LibraryEngine.BinaryOperation.DoMath"/>
        /// </summary>
        public bool SummationEnabled { get => _summationEnabled; set => _summationEnabled = value; }
        /// <summary>
        /// !OBSOLOTE!
        /// </summary>
        public bool ContainsCorruptData { get => _containsCorruptData; set => _containsCorruptData = value; }
        /// <summary>
        /// Tender type - on which object tender is applied <see cref="LibraryEngine.DataModels.PropertyTender"/>
        /// </summary>
        public TenderPropertyTypeEnum TenderType { get => _tenderType; set => _tenderType = value; }
        /// <summary>
        /// Defines selection for grid or value insertion. <seealso cref="LibraryEngine.Operations.ViewSetPropertiesClass.SetRemoteProperty(List{ViewPropertyDefinition})"/>
        /// <seealso cref="LibraryEngine.Report.GenerateReport(System.Collections.Generic.Dictionary{ViewPropertyDefinition, System.Collections.Generic.List{string}}, System.Collections.Generic.List{int})"/>
        /// </summary>
        public bool IsSelected { get => _isSelected; set => _isSelected = value; }
        /// <summary>
        /// Description text for property <seealso cref="LibraryEngine.DataModels.PropertyDescription"/>
        /// </summary>
        public string Description { get => _description; set => _description = value; }
        /// <summary>
        /// Description files for property <seealso cref="LibraryEngine.DataModels.PropertyDescriptionFile"/>
        /// </summary>
        public List<RemoteDescriptionFile> DescriptionFiles { get => _descriptionFiles; set => _descriptionFiles = value; }
        /// <summary>
        /// Defines property that is required for handover <see cref="LibraryEngine.DataModels.Project"/>
        /// </summary>
        public bool isRequiredAtHandover { get => _isRequiredAtHandover; set => _isRequiredAtHandover = value; }
        /// <summary>
        /// Defines width in px that should be used as default display in grid and TC interface <see cref="LibraryEngine.DataModels.CustomPropertySetting"/>
        /// </summary>
        public int ColumnWidth { get => _columnWidth; set => _columnWidth = value; }
        /// <summary>
        /// Defines option to show property in lists in user interface <see cref="LibraryEngine.DataModels.CustomPropertySetting"/>
        /// </summary>
        public bool ShowInList { get => _showInList; set => _showInList = value; }
        /// <summary>
        /// Defines object as hardcoded in database thus it cannot be removed or updated
        /// </summary>
        public bool IsHardcoded { get => _isHardcoded; set => _isHardcoded = value; }
        /// <summary>
        /// Defines if object can be removed <see cref="IsHardcoded"/>
        /// </summary>
        public bool CanBeDeleted { get => _canBeDeleted; set => _canBeDeleted = value; }
        /// <summary>
        /// Defines sytem property reservation not in use
        /// </summary>
        public bool IsSystemProperty { get => _isSystemProperty; set => _isSystemProperty = value; }
        /// <summary>
        /// Does this property accept updates from external excel file
        /// </summary>
        public bool IsImportable { get => _isImportable; set => _isImportable = value; }
        /// <summary>
        /// Is this property available for addition in the Tekla drawing
        /// </summary>
        public bool EnabledOnDrawings { get => _enabledOnDrawings; set => _enabledOnDrawings = value; }
        /// <summary>
        /// Is this property available for addition in the Tekla documents
        /// </summary>
        public bool EnabledOnDocuments { get => _enabledOnDocuments; set => _enabledOnDocuments = value; }
        /// <summary>
        /// Is this property available for addition in the Tekla Model
        /// </summary>
        public bool EnabledOnModels { get => _enabledOnModels; set => _enabledOnModels = value; }
        /// <summary>
        /// Is this property required for the Tekla drawing close
        /// </summary>
        public bool RequiredOnDrawings { get => _requiredOnDrawings; set => _requiredOnDrawings = value; }
        /// <summary>
        /// Is this property required for the Tekla documents close
        /// </summary>
        public bool RequiredOnDocuments { get => _requiredOnDocuments; set => _requiredOnDocuments = value; }
        /// <summary>
        /// Is this property required for the Tekla Model close
        /// </summary>
        public bool RequiredOnModels { get => _requiredOnModels; set => _requiredOnModels = value; }
        /// <summary>
        /// Condition values applies condition for required property <seealso cref="LibraryEngine.DataModels.ConditionRequired"/>
        /// </summary>
        public List<string> ConditionValues { get => _conditionValues; set => _conditionValues = value; }
        /// <summary>
        /// Is this property child of some other property <seealso cref="LibraryEngine.DataModels.PropertyInheritance"/>
        /// </summary>
        public List<ViewPropertyDefinition> Children { get => _children; set => _children = value; }
        /// <summary>
        /// Used in project cloning makes reference to original project. Clone only
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = false)]
        public int? CopiedFromMasterID { get => _copiedFromMasterID; set => _copiedFromMasterID = value; }
        /// <summary>
        /// Defines the type of the unit that will be used to differentiate between various metrics such as time, cost or currency
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = false)]
        public UnitTypeEnum UnitType { get => _unitType; set => _unitType = value; }
        /// <summary>
        /// User defined units as string
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = false)]
        public string CustomUnit { get => _customUnit; set => _customUnit = value; }
    }
}
