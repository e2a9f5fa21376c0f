using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;

namespace PluginCore.RPC
{
    //This class defines a property.
    public class ViewPropertyDefinition
    {
        //This is the PropertyDefinitionId in the database
        public int ID { get; set; }

        //This is the PropertyDefinitionMasterId in the database
        public int MasterID { get; set; }

        //This is the PropertyDefinitionMasterParentId in the database.
        public int ParentMasterID { get; set; }

        public int CommitLogID { get; set; }

        //This is the ProjectTemplateId in the database
        public int ProjectTemplateID { get; set; }

        //This is the Name in the database
        public string Name { get; set; }

        public bool IsDeleted { get; set; }

        //This is the IsActive in the database
        public bool IsActive { get; set; }

        /// <summary>
        /// Variable properties does not appear on the 
        /// standard AddRelation dialogs in Doxis.
        /// Variable properties must be be transferred using VariablePropertyTransfer classes.
        /// Variable peoperties are changed according to the exchanginge partnars.
        /// </summary>
        public bool IsVariable { get; set; }

        //This is the PropertyTypeID in the database
        public PropertyTypeEnum ValueType { get; set; }

        //This is the UsageID in the database
        public PropertyUsageEnum Usage { get; set; }

        //This is the ValueDefinition in the database.
        //Normally this is null. It is used for num. indexed enumerations only and contains: Max value - use '|' as delimiter - Descriptions - param1=StringValueToDisplay1&param2=StringValueToDisplay2 ...
        public string ValueDefinition { get; set; }

        //This is the Order in the database
        //This indicates the order in which the properties are displayed on the user interface.
        public int Order { get; set; }

        //This is the TypeID in the database
        public int? TypeID { get; set; }

        /// <summary>
        /// Tender ID.
        /// </summary>
        public int? TenderID { get; set; } 

        //This is the NamingElementID in the database
        public int? NamingElementID { get; set; }

        //This is the PaymentAgreementID in the database
        public int? PaymentAgreementID { get; set; }

        //This is the LegacyID in the database
        public string LegacyID { get; set; }

        /// <summary>
        /// Match name.
        /// </summary>
        public string MatchName { get; set; }

        //The list of items for enumeration properties.
        public List<EnumerationItem> EnumListItems { get; set; }

        [DataMember(IsRequired = false)]
        public List<EnumerationItemSafety> EnumListItemsSafety { get; set; }

        /// <summary>
        /// This is the default value in the database.
        /// </summary>
        public string DefaultValue { get; set; }

        /// <summary>
        /// COBie export column index.
        /// </summary>
        public int ColumnInCOBie { get; set; }

        [DataMember(IsRequired = false)]
        public int? ProjectID { get; set; }

        public string NameInCOBie { get; set; }

        /// <summary>
        /// This indicates if transfer for the collection set is required. (TRUE means transferring, false means field is not required.)
        /// </summary>
        public bool IsRequired { get; set; }

        /// <summary>
        /// Is the property required before a project can be closed.
        /// </summary>
        public bool IsRequiredOnClose { get; set; }

        /// <summary>
        /// Should values from current level only or including all values up to and including this level be used for calculation in summation.
        /// </summary>
        public bool SummationEnabled { get; set; }

        public bool ContainsCorruptData { get; set; }

        /// <summary>
        /// Specifies the type of tender
        /// </summary>
        public TenderPropertyTypeEnum TenderType { get; set; }
        public bool IsSelected { get; set; }
        
        public string Description { get; set; }

        /// <summary>
        /// The files attached to the tender where this property is used.
        /// </summary>
        public List<RemoteDescriptionFile> DescriptionFiles { get; set; }

        [DataMember(IsRequired = false)]
        public bool isRequiredAtHandover { get; set; }
        public int ColumnWidth { get; set; }
        /// <summary>
        /// Should the property be shown in the property lists.
        /// </summary>
        public bool ShowInList { get; set; }
        /// <summary>
        /// Binds the definition to the specific property
        /// </summary>
        public bool IsHardcoded { get; set; }
        public bool CanBeDeleted { get; set; }
        /// <summary>
        /// Indicates a system property
        /// </summary>
        public bool IsSystemProperty { get; set; }
        public bool IsImportable { get; set; }
        public bool EnabledOnDrawings { get; set; }
        public bool EnabledOnDocuments { get; set; }
        public bool EnabledOnModels { get; set; }
        public bool RequiredOnDrawings { get; set; }
        public bool RequiredOnDocuments { get; set; }
        public bool RequiredOnModels { get; set; }
        public List<string> ConditionValues { get; set; }
        /// <summary>
        /// This property is only used when load all views, and not the traditional hierarchy.
        /// </summary>
        public List<ViewPropertyDefinition> Children { get; set; }

        [DataMember(IsRequired = false)]
        public int? CopiedFromMasterID { get; set; }

        [DataMember(IsRequired = false)]
        public UnitTypeEnum UnitType { get; set; }

        [DataMember(IsRequired = false)]
        public string CustomUnit { get; set; }
    }
}
