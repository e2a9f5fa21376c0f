using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

#pragma warning disable
namespace PluginCore.RPC
{
	#region Input
	/// <summary>
	/// Metadata that goes with an uploaded file. Every ID is a Nullable&lt;int&gt;, so a fresh
	/// instance reports each ID as null rather than 0, and a reader can tell an ID that was never
	/// set from one set to zero.
	/// </summary>
	public class BoxUploadMetaData
	{
		private string fileNameField;

		private Nullable<int> masterIDField;

		private Nullable<int> areaFileIDField;

		private Nullable<int> folderIDField;

		/// <summary>
		/// Starts null and is never allocated here, so callers must assign a list before adding
		/// entries. The setter stores the caller's list reference itself, so later changes to that
		/// list show through this object.
		/// </summary>
		private List<KeyValueIntString> propertiesField;

		private Nullable<int> statusCodeIDField;

		private string dbePdfFilePathField;

		private Nullable<int> uploadLogIDField;

		private Nullable<int> selectedPackageIDField;
		public string Filename {
			get
			{
				return this.fileNameField;
			}
			set
			{
				this.fileNameField = value;
			}
		}

		public Nullable<int> MasterID {
			get
			{
				return this.masterIDField;
			}
			set
			{
				this.masterIDField = value;
			}
		}

		/// <summary>
		/// DataMemberAttribute with IsRequired = false is placed on AreaFileID, StatusCodeID,
		/// DbePdfFilePath, UploadLogID and SelectedPackageID. It is not placed on Filename,
		/// MasterID, FolderID or Properties, and neither class in this file carries a DataContract
		/// attribute.
		/// </summary>
		[DataMemberAttribute(IsRequired = false)]
		public Nullable<int> AreaFileID {
			get
			{
				return this.areaFileIDField;
			}
			set
			{
				this.areaFileIDField = value;
			}
		}

		public Nullable<int> FolderID {
			get
			{
				return this.folderIDField;
			}
			set
			{
				this.folderIDField = value;
			}
		}

		public List<KeyValueIntString> Properties {
			get
			{
				return this.propertiesField;
			}
			set
			{
				this.propertiesField = value;
			}
		}

		[DataMemberAttribute(IsRequired = false)]
		public Nullable<int> StatusCodeID {
			get
			{
				return this.statusCodeIDField;
			}
			set
			{
				this.statusCodeIDField = value;
			}
		}

		[DataMemberAttribute(IsRequired = false)]
		public string DbePdfFilePath {
			get
			{
				return this.dbePdfFilePathField;
			}
			set
			{
				this.dbePdfFilePathField = value;
			}
		}

		[DataMemberAttribute(IsRequired = false)]
		public Nullable<int> UploadLogID {
			get
			{
				return this.uploadLogIDField;
			}
			set
			{
				this.uploadLogIDField = value;
			}
		}

		[DataMemberAttribute(IsRequired = false)]
		public Nullable<int> SelectedPackageID {
			get
			{
				return this.selectedPackageIDField;
			}
			set
			{
				this.selectedPackageIDField = value;
			}
		}
	}
	#endregion

	#region Input
	/// <summary>
	/// The full content of a comment: text, responsible party, notified users, statuses, deadline,
	/// attachments, markups, links, locations and BCF details. Every list field starts null, and
	/// every list setter keeps the reference it is given.
	/// </summary>
	public class BoxViewComment
	{
		private string titleField;

		private string descriptionField;

		private BoxReviewFlowResponsible selectedResponsibleField;

		private BoxCommentResponsibleGroup selectedResponsibleGroupField;

		private List<BoxCommentNotifiedUser> notifiedUsersField;

		/// <summary>
		/// Status and BoxCommentStatus are stored separately and have different enum types. Setting
		/// one never changes the other, so callers that depend on both must set both.
		/// </summary>
		private CommentGroupFlowStatusTypeEnum statusField;

		private WEB_CommentStatus boxCommentStatusField;

		/// <summary>
		/// Null means no deadline was given. Nothing here compares it with the current time.
		/// </summary>
		private Nullable<DateTime> deadlineField;

		private List<PostTaskPhoto> photosField;

		private List<Property> propertiesField;

		private List<DrawingMarkup> markupsField;

		private List<WEB_TaskLinkItem> linkedCommentsField;

		/// <summary>
		/// AddedCommentLinks and RemovedCommentLinks hold plain int IDs, kept apart from the
		/// LinkedComments items. No code here checks them against each other, so the same ID can
		/// sit in both lists.
		/// </summary>
		private List<int> addedCommentLinksField;

		private List<int> removedCommentLinksField;

		private List<BoxCommentLocationModel> locationsField;

		private string locationNameField;

		/// <summary>
		/// A plain int, so it reads 0 when never assigned. PackageID, CommentID and TypeID instead
		/// stay null until set.
		/// </summary>
		private int areaFileRevisionIDField;

		private Nullable<int> packageIDField;

		/// <summary>
		/// BcfGuid and BCFFilename are stored as given. No GUID format or file-name check is made.
		/// </summary>
		private string bcfGuidField;

		private string bCFFilenameField;

		private Nullable<int> commentIDField;

		/// <summary>
		/// Defaults to false, so a comment counts as not from Revit unless a caller sets it.
		/// </summary>
		private bool fromRevitField;

		private Nullable<int> typeIDField;
		public string Title {
			get
			{
				return this.titleField;
			}
			set
			{
				this.titleField = value;
			}
		}

		public string Description {
			get
			{
				return this.descriptionField;
			}
			set
			{
				this.descriptionField = value;
			}
		}

		public BoxReviewFlowResponsible SelectedResponsible {
			get
			{
				return this.selectedResponsibleField;
			}
			set
			{
				this.selectedResponsibleField = value;
			}
		}

		public BoxCommentResponsibleGroup SelectedResponsibleGroup {
			get
			{
				return this.selectedResponsibleGroupField;
			}
			set
			{
				this.selectedResponsibleGroupField = value;
			}
		}

		public List<BoxCommentNotifiedUser> NotifiedUsers {
			get
			{
				return this.notifiedUsersField;
			}
			set
			{
				this.notifiedUsersField = value;
			}
		}

		public CommentGroupFlowStatusTypeEnum Status {
			get
			{
				return this.statusField;
			}
			set
			{
				this.statusField = value;
			}
		}

		public WEB_CommentStatus BoxCommentStatus {
			get
			{
				return this.boxCommentStatusField;
			}
			set
			{
				this.boxCommentStatusField = value;
			}
		}

		public Nullable<DateTime> Deadline {
			get
			{
				return this.deadlineField;
			}
			set
			{
				this.deadlineField = value;
			}
		}

		public List<PostTaskPhoto> Photos {
			get
			{
				return this.photosField;
			}
			set
			{
				this.photosField = value;
			}
		}

		public List<Property> Properties {
			get
			{
				return this.propertiesField;
			}
			set
			{
				this.propertiesField = value;
			}
		}

		public List<DrawingMarkup> Markups {
			get
			{
				return this.markupsField;
			}
			set
			{
				this.markupsField = value;
			}
		}

		public List<WEB_TaskLinkItem> LinkedComments {
			get
			{
				return this.linkedCommentsField;
			}
			set
			{
				this.linkedCommentsField = value;
			}
		}

		public List<int> AddedCommentLinks {
			get
			{
				return this.addedCommentLinksField;
			}
			set
			{
				this.addedCommentLinksField = value;
			}
		}

		public List<int> RemovedCommentLinks {
			get
			{
				return this.removedCommentLinksField;
			}
			set
			{
				this.removedCommentLinksField = value;
			}
		}

		public List<BoxCommentLocationModel> Locations {
			get
			{
				return this.locationsField;
			}
			set
			{
				this.locationsField = value;
			}
		}

		public string LocationName {
			get
			{
				return this.locationNameField;
			}
			set
			{
				this.locationNameField = value;
			}
		}

		public int AreaFileRevisionID {
			get
			{
				return this.areaFileRevisionIDField;
			}
			set
			{
				this.areaFileRevisionIDField = value;
			}
		}

		public Nullable<int> PackageID {
			get
			{
				return this.packageIDField;
			}
			set
			{
				this.packageIDField = value;
			}
		}

		public string BcfGuid {
			get
			{
				return this.bcfGuidField;
			}
			set
			{
				this.bcfGuidField = value;
			}
		}

		public string BCFFilename {
			get
			{
				return this.bCFFilenameField;
			}
			set
			{
				this.bCFFilenameField = value;
			}
		}

		public Nullable<int> CommentID {
			get
			{
				return this.commentIDField;
			}
			set
			{
				this.commentIDField = value;
			}
		}

		public bool FromRevit {
			get
			{
				return this.fromRevitField;
			}
			set
			{
				this.fromRevitField = value;
			}
		}

		public Nullable<int> TypeID {
			get
			{
				return this.typeIDField;
			}
			set
			{
				this.typeIDField = value;
			}
		}
	}
	#endregion

	#region Input
	/// <summary>
	/// Names a building model by its external ID and carries text for an optional message box.
	/// ShowMsgBox, DisplayMessage and Title are independent, so a message and title can be set
	/// while ShowMsgBox stays false.
	/// </summary>
	public class BuildingModelSelection
	{

		private string buildingModelExternalIdField;

		private bool showMsgBoxField;

		private string displayMessageField;

		private string titleField;
		public string BuildingModelExternalId {
			get
			{
				return this.buildingModelExternalIdField;
			}
			set
			{
				this.buildingModelExternalIdField = value;
			}
		}

		public bool ShowMsgBox {
			get
			{
				return this.showMsgBoxField;
			}
			set
			{
				this.showMsgBoxField = value;
			}
		}

		public string DisplayMessage {
			get
			{
				return this.displayMessageField;
			}
			set
			{
				this.displayMessageField = value;
			}
		}

		public string Title {
			get
			{
				return this.titleField;
			}
			set
			{
				this.titleField = value;
			}
		}
	}
	#endregion

	#region Input
	/// <summary>
	/// Pairs a name with a BuildingStatusEnum value and a free-text detail. A new instance holds
	/// the enum's zero value and a SiteRightsID of 0 until both are assigned.
	/// </summary>
	public class BuildingStatus
	{
		private string nameField;

		private BuildingStatusEnum statusField;

		private string statusDetailField;

		/// <summary>
		/// A plain int, so 0 and "not set" look the same to a reader of this object.
		/// </summary>
		private int siteRightsIDField;
		public string Name {
			get
			{
				return this.nameField;
			}
			set
			{
				this.nameField = value;
			}
		}

		public BuildingStatusEnum Status {
			get
			{
				return this.statusField;
			}
			set
			{
				this.statusField = value;
			}
		}

		public string StatusDetail {
			get
			{
				return this.statusDetailField;
			}
			set
			{
				this.statusDetailField = value;
			}
		}

		public int SiteRightsID {
			get
			{
				return this.siteRightsIDField;
			}
			set
			{
				this.siteRightsIDField = value;
			}
		}
	}
	#endregion
}
#pragma warning restore
