/*
 * Wraps a remote command service in typed C# methods and declares the data and enum types those
 * methods send and receive. The constructor stores a token, a project ID and a CAD program, and
 * NewCommand puts those three first in every command, along with the number in _version. Each
 * public method then chains its own arguments in parameter order and hands the command to
 * SendCommandXml. Non-void methods read the member named "Value" under "Response" through
 * serializer.GetValue and cast it to the return type. No method here writes the fields after the
 * constructor, so every call from one instance carries the same token, project and program.
 */
using Calbedex.Shared.Geometry3D;
using Calbedex.Shared.RPC;
using Calbedex.Shared.Xml;
using CalbedexShared.RPC;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.Serialization;
using System.Xml.Linq;

namespace Calbedex.Plugins.Core.Client.Build.GeneratedClients
{
    // This file defines a parallel strong-typed client to meet all the strong-typed interfaces of the server.

	internal class PririLorServiceClient : BaseClient
	{
		/// <summary>
		/// Sent as the "auth" argument of every command that NewCommand builds.
		/// </summary>
		protected string _auth;
		/// <summary>
		/// Sent as the "projectID" argument of every command that NewCommand builds.
		/// </summary>
		protected RPC_ID _projectID;
		/// <summary>
		/// Sent as the "program" argument of every command; CADProgramEnum has no member with value
		/// 0, so default(CADProgramEnum) would send an unnamed value.
		/// </summary>
		protected CADProgramEnum _program;
		/// <summary>
		/// NewCommand reads this field on each call and passes it to the CommandBuilder
		/// constructor, so a derived class that changes it affects the next command it builds and
		/// every later one.
		/// </summary>
		protected int _version = 1;

		/// <summary>
		/// serviceurl and commandPrefix go straight to BaseClient with false as the third argument;
		/// commandPrefix is null when the caller omits it.
		/// </summary>
		public PririLorServiceClient(string auth, RPC_ID projectID, CADProgramEnum program, string serviceurl, string commandPrefix = null)
			: base(serviceurl, commandPrefix, false)
		{
			_auth = auth;
			_projectID = projectID;
			_program = program;
			// TimeSpan.FromSeconds(100).TotalMilliseconds is 100000.0, which fits in an int and
			// becomes 100000; the assignment runs after the base constructor has finished.
			TimeoutMilis = (int)TimeSpan.FromSeconds(100).TotalMilliseconds;
		}

		/// <summary>
		/// Each call returns a new CommandBuilder, so commands never share arguments; the three
		/// common arguments are always added before any method-specific ones.
		/// </summary>
		protected CommandBuilder NewCommand(string name)
		{
			var command = new CommandBuilder(name, _version);
			// Strings, int and bool go through AddArgumentSimple; RPC_ID, enums, nullable values,
			// lists and classes go through AddArgument<T>. The methods below follow the same
			// split, and a new parameter should too.
			command.AddArgumentSimple("auth", _auth);
			command.AddArgument<RPC_ID>("projectID", _projectID);
			command.AddArgument<CADProgramEnum>("program", _program);
			return command;
		}

		/// <summary>
		/// RPC_ID must be a value type because RPC_ID? is used elsewhere in this file, so the cast
		/// is an unboxing; if GetValue yields null it throws NullReferenceException instead of
		/// returning a default ID.
		/// </summary>
		public RPC_ID CreateNewLogEntry(string message)
		{
			XElement response = SendCommandXml(NewCommand("CreateNewLogEntry")
				.AddArgumentSimple("message", message));
			return (RPC_ID)serializer.GetValue(typeof(RPC_ID), "Value", Serializer.GetDBNull(), response, "Response", null);
		}

		/// <summary>
		/// The response XML is discarded, so callers get nothing back from this call; note the
		/// parameter is buildingModelBaseID, not the buildingBaseID used by the other methods.
		/// </summary>
		public void DeleteFiles(List<string> drawingExternalIDs, int buildingModelBaseID)
		{
			SendCommandXml(NewCommand("DeleteFiles")
				.AddArgument<List<string>>("drawingExternalIDs", drawingExternalIDs)
				.AddArgumentSimple<int>("buildingModelBaseID", buildingModelBaseID));
		}

		/// <summary>
		/// No other method in this class takes BoxUploadMetaData or BoxCommentLocationModel, so
		/// this is the only path by which those two types are sent; the response is discarded.
		/// </summary>
		public void GenerateTheseTypesDummyFunction(BoxUploadMetaData boxUploadMetaData, BoxCommentLocationModel boxCommentLocationModel)
		{
			SendCommandXml(NewCommand("GenerateTheseTypesDummyFunction")
				.AddArgument<BoxUploadMetaData>("boxUploadMetaData", boxUploadMetaData)
				.AddArgument<BoxCommentLocationModel>("boxCommentLocationModel", boxCommentLocationModel));
		}

		/// <summary>
		/// Sends only the three common arguments; because the target is a class, a null from
		/// GetValue passes through the cast as null rather than throwing.
		/// </summary>
		public List<PluginProjectSetting> GetAllProjects()
		{
			XElement response = SendCommandXml(NewCommand("GetAllProjects"));
			return (List<PluginProjectSetting>)serializer.GetValue(typeof(List<PluginProjectSetting>), "Value", Serializer.GetDBNull(), response, "Response", null);
		}

		/// <summary>
		/// Takes the same four arguments in the same order as GetBoxUploadData; buildingModelID may
		/// be null, buildingBaseID may not.
		/// </summary>
		public List<CAD_BoxFile> GetBoxFilesForHiddenUpload(List<KeyValueStringString> drawingExtenalAndName, string modelName, int? buildingModelID, int buildingBaseID)
		{
			XElement response = SendCommandXml(NewCommand("GetBoxFilesForHiddenUpload")
				.AddArgument<List<KeyValueStringString>>("drawingExtenalAndName", drawingExtenalAndName)
				.AddArgumentSimple("modelName", modelName)
				.AddArgument<int?>("buildingModelID", buildingModelID)
				.AddArgumentSimple<int>("buildingBaseID", buildingBaseID));
			return (List<CAD_BoxFile>)serializer.GetValue(typeof(List<CAD_BoxFile>), "Value", Serializer.GetDBNull(), response, "Response", null);
		}

		/// <summary>
		/// Same arguments as GetBoxFilesForHiddenUpload, but the result bundles the file list with
		/// the columns and properties in one CAD_BoxUploadData.
		/// </summary>
		public CAD_BoxUploadData GetBoxUploadData(List<KeyValueStringString> drawingExtenalAndName, string modelName, int? buildingModelID, int buildingBaseID)
		{
			XElement response = SendCommandXml(NewCommand("GetBoxUploadData")
				.AddArgument<List<KeyValueStringString>>("drawingExtenalAndName", drawingExtenalAndName)
				.AddArgumentSimple("modelName", modelName)
				.AddArgument<int?>("buildingModelID", buildingModelID)
				.AddArgumentSimple<int>("buildingBaseID", buildingBaseID));
			return (CAD_BoxUploadData)serializer.GetValue(typeof(CAD_BoxUploadData), "Value", Serializer.GetDBNull(), response, "Response", null);
		}

		/// <summary>
		/// Same arguments as GetUploadData2; the PririLorFile items returned here are the same type
		/// that ValidateFiles, ValidateFiles2 and ValidateFiles3 take as their files argument.
		/// </summary>
		public List<PririLorFile> GetFiles(List<KeyValueStringString> drawingExtenalAndName, bool include3DFile, string modelName, int? buildingModelID, int buildingBaseID)
		{
			XElement response = SendCommandXml(NewCommand("GetFiles")
				.AddArgument<List<KeyValueStringString>>("drawingExtenalAndName", drawingExtenalAndName)
				.AddArgumentSimple<bool>("include3DFile", include3DFile)
				.AddArgumentSimple("modelName", modelName)
				.AddArgument<int?>("buildingModelID", buildingModelID)
				.AddArgumentSimple<int>("buildingBaseID", buildingBaseID));
			return (List<PririLorFile>)serializer.GetValue(typeof(List<PririLorFile>), "Value", Serializer.GetDBNull(), response, "Response", null);
		}

		/// <summary>
		/// Sends no arguments beyond the common three; a null Value comes back as a null list.
		/// </summary>
		public List<PririLorFolder> GetFolders2()
		{
			XElement response = SendCommandXml(NewCommand("GetFolders2"));
			return (List<PririLorFolder>)serializer.GetValue(typeof(List<PririLorFolder>), "Value", Serializer.GetDBNull(), response, "Response", null);
		}

		/// <summary>
		/// PluginProjectSetting is a class, so a null Value comes back as null and callers must
		/// check for it.
		/// </summary>
		public PluginProjectSetting GetInitialProject(string userGuid)
		{
			XElement response = SendCommandXml(NewCommand("GetInitialProject")
				.AddArgumentSimple("userGuid", userGuid));
			return (PluginProjectSetting)serializer.GetValue(typeof(PluginProjectSetting), "Value", Serializer.GetDBNull(), response, "Response", null);
		}

		/// <summary>
		/// The result is a single KeyValueStringString pair read from the response.
		/// </summary>
		public KeyValueStringString GetLanguage(string currentLanguageHash)
		{
			XElement response = SendCommandXml(NewCommand("GetLanguage")
				.AddArgumentSimple("currentLanguageHash", currentLanguageHash));
			return (KeyValueStringString)serializer.GetValue(typeof(KeyValueStringString), "Value", Serializer.GetDBNull(), response, "Response", null);
		}

		/// <summary>
		/// A null Value comes back as null, and both members of PluginUserData are nullable, so
		/// either may be absent even on a non-null result.
		/// </summary>
		public PluginUserData GetPluginUserData(string userGuid)
		{
			XElement response = SendCommandXml(NewCommand("GetPluginUserData")
				.AddArgumentSimple("userGuid", userGuid));
			return (PluginUserData)serializer.GetValue(typeof(PluginUserData), "Value", Serializer.GetDBNull(), response, "Response", null);
		}

		/// <summary>
		/// Returns one PluginProjectSetting for the ID given here; a null Value comes back as null.
		/// </summary>
		public PluginProjectSetting GetProject(RPC_ID projectID)
		{
			XElement response = SendCommandXml(NewCommand("GetProject")
				.AddArgument<RPC_ID>("projectID", projectID));
			return (PluginProjectSetting)serializer.GetValue(typeof(PluginProjectSetting), "Value", Serializer.GetDBNull(), response, "Response", null);
		}

		/// <summary>
		/// adminSiteRightID is a plain int while PluginProjectSetting.SiteRightID is int?, so a
		/// value taken from there needs a null check or .Value before it can be passed here.
		/// </summary>
		public PririLorSettings GetSettingsFromSiteRightID(int adminSiteRightID, int? buildingModelID)
		{
			XElement response = SendCommandXml(NewCommand("GetSettingsFromSiteRightID")
				.AddArgumentSimple<int>("adminSiteRightID", adminSiteRightID)
				.AddArgument<int?>("buildingModelID", buildingModelID));
			return (PririLorSettings)serializer.GetValue(typeof(PririLorSettings), "Value", Serializer.GetDBNull(), response, "Response", null);
		}

		/// <summary>
		/// Takes the same five arguments as GetFiles; the result carries columns, folders and files
		/// together in one PririLorUploadData.
		/// </summary>
		public PririLorUploadData GetUploadData2(List<KeyValueStringString> drawingExtenalAndName, bool include3DFile, string modelName, int? buildingModelID, int buildingBaseID)
		{
			XElement response = SendCommandXml(NewCommand("GetUploadData2")
				.AddArgument<List<KeyValueStringString>>("drawingExtenalAndName", drawingExtenalAndName)
				.AddArgumentSimple<bool>("include3DFile", include3DFile)
				.AddArgumentSimple("modelName", modelName)
				.AddArgument<int?>("buildingModelID", buildingModelID)
				.AddArgumentSimple<int>("buildingBaseID", buildingBaseID));
			return (PririLorUploadData)serializer.GetValue(typeof(PririLorUploadData), "Value", Serializer.GetDBNull(), response, "Response", null);
		}

		/// <summary>
		/// Each ValidateFileNameData carries its own FileName, GUID and FolderID, and the whole
		/// list goes as one argument.
		/// </summary>
		public ValidationResult ValidateFileNamingTemplates(List<ValidateFileNameData> validationData)
		{
			XElement response = SendCommandXml(NewCommand("ValidateFileNamingTemplates")
				.AddArgument<List<ValidateFileNameData>>("validationData", validationData));
			return (ValidationResult)serializer.GetValue(typeof(ValidationResult), "Value", Serializer.GetDBNull(), response, "Response", null);
		}

		/// <summary>
		/// Returns plain strings rather than a ValidationResult; packageID is int?, while
		/// PririLorPackageUploadItem.PackageID is long?, so passing that value here needs an
		/// explicit cast, which can overflow for large IDs.
		/// </summary>
		public List<string> ValidateFiles(List<PririLorFile> files, List<string> deletedDrawingExternalIDs, int? packageID)
		{
			XElement response = SendCommandXml(NewCommand("ValidateFiles")
				.AddArgument<List<PririLorFile>>("files", files)
				.AddArgument<List<string>>("deletedDrawingExternalIDs", deletedDrawingExternalIDs)
				.AddArgument<int?>("packageID", packageID));
			return (List<string>)serializer.GetValue(typeof(List<string>), "Value", Serializer.GetDBNull(), response, "Response", null);
		}

		/// <summary>
		/// Differs from ValidateFiles by sending skipWarnings instead of packageID and by returning
		/// a ValidationResult.
		/// </summary>
		public ValidationResult ValidateFiles2(List<PririLorFile> files, List<string> deletedDrawingExternalIDs, bool skipWarnings)
		{
			XElement response = SendCommandXml(NewCommand("ValidateFiles2")
				.AddArgument<List<PririLorFile>>("files", files)
				.AddArgument<List<string>>("deletedDrawingExternalIDs", deletedDrawingExternalIDs)
				.AddArgumentSimple<bool>("skipWarnings", skipWarnings));
			return (ValidationResult)serializer.GetValue(typeof(ValidationResult), "Value", Serializer.GetDBNull(), response, "Response", null);
		}

		/// <summary>
		/// Differs from ValidateFiles2 only by the added buildingBaseID, which is sent before
		/// skipWarnings.
		/// </summary>
		public ValidationResult ValidateFiles3(List<PririLorFile> files, List<string> deletedDrawingExternalIDs, int buildingBaseID, bool skipWarnings)
		{
			XElement response = SendCommandXml(NewCommand("ValidateFiles3")
				.AddArgument<List<PririLorFile>>("files", files)
				.AddArgument<List<string>>("deletedDrawingExternalIDs", deletedDrawingExternalIDs)
				.AddArgumentSimple<int>("buildingBaseID", buildingBaseID)
				.AddArgumentSimple<bool>("skipWarnings", skipWarnings));
			return (ValidationResult)serializer.GetValue(typeof(ValidationResult), "Value", Serializer.GetDBNull(), response, "Response", null);
		}

		/// <summary>
		/// Casting to bool unboxes, so a null from GetValue throws NullReferenceException rather
		/// than reading as false.
		/// </summary>
		public bool WriteLatestProjectToDb()
		{
			XElement response = SendCommandXml(NewCommand("WriteLatestProjectToDb"));
			return (bool)serializer.GetValue(typeof(bool), "Value", Serializer.GetDBNull(), response, "Response", null);
		}

		/// <summary>
		/// Element type of the Columns list in both PririLorUploadData and CAD_BoxUploadData; Types
		/// lists the AssetTypeEnum values the column refers to.
		/// </summary>
		[Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = true)]
		public class PririLorColumn
		{
			public RPC_ID PropertyDefinitionMasterID { get; set; }
			public string Name { get; set; }
			public PropertyTypeEnum ValueType { get; set; }
			public int ColumnWidth { get; set; }
			public List<AssetTypeEnum> Types { get; set; }
		}

		/// <summary>
		/// Returned by GetFiles and in PririLorUploadData.Files, and sent back by the three
		/// ValidateFiles methods; MasterID, AreaFileID, FolderID and SelectedStatusID are nullable,
		/// so a file may have none of them set.
		/// </summary>
		[Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = true)]
		public class PririLorFile
		{
			public string Name { get; set; }
			[DataMember(IsRequired = false)]
			public string ExistingBoxName { get; set; }
			public string ExternalID { get; set; }
			public RPC_ID? MasterID { get; set; }
			[DataMember(IsRequired = false)]
			public RPC_ID? AreaFileID { get; set; }
			public RPC_ID? FolderID { get; set; }
			public string Version { get; set; }
			public bool ModelFile { get; set; }
			public string AssetTypeName { get; set; }
			public List<PririLorProperty> Properties { get; set; }
			[DataMember(IsRequired = false)]
			public bool StatusCodeRequired { get; set; }
			[DataMember(IsRequired = false)]
			public List<KeyValueRPC_IDString> SelectableStatusKeyValues { get; set; }
			[DataMember(IsRequired = false)]
			public RPC_ID? SelectedStatusID { get; set; }
			public string Path { get; set; }
		}

		/// <summary>
		/// ID is a non-nullable RPC_ID while ParentID is RPC_ID?, so a folder can carry no parent
		/// value at all; the two metadata lists are RPC_ID lists and may be null.
		/// </summary>
		[Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = true)]
		public class PririLorFolder
		{
			public RPC_ID ID { get; set; }
			public string Name { get; set; }
			public RPC_ID? ParentID { get; set; }
			public bool HasWritePermission { get; set; }
			[DataMember(IsRequired = false)]
			public List<RPC_ID> RequiredDrawingMetadata { get; set; }
			[DataMember(IsRequired = false)]
			public List<RPC_ID> RequiredModelMetadata { get; set; }
		}

		/// <summary>
		/// PackageID is long?, unlike the int? packageID that ValidateFiles takes.
		/// </summary>
		[Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = true)]
		public class PririLorPackageUploadItem
		{
			public long? PackageID { get; set; }
			public string PackageName { get; set; }
			public string Description { get; set; }
		}

		/// <summary>
		/// Element type of PririLorFile.Properties; CAD_BoxProperty is the counterpart used by
		/// CAD_BoxFile, with TextValue, DateTimeValue and a CAD_Dropdown in place of DummyString,
		/// DummyDateTime and DropdownValues.
		/// </summary>
		[Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = true)]
		public class PririLorProperty
		{
			public RPC_ID PropertyDefinitionMasterID { get; set; }
			public PropertyTypeEnum PropertyType { get; set; }
			public string DummyString { get; set; }
			public DateTime? DummyDateTime { get; set; }
			public List<string> DropdownValues { get; set; }
			public string PropertyName { get; set; }
		}

		/// <summary>
		/// Returned by GetSettingsFromSiteRightID; the allowed extensions for drawings and models
		/// are kept in two separate string lists.
		/// </summary>
		[Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = true)]
		public class PririLorSettings
		{
			public RPC_ID ProjectID { get; set; }
			public bool HasBoxPage { get; set; }
			public bool UploadAllHiddden { get; set; }
			public bool BoxUploadRequired { get; set; }
			[DataMember(IsRequired = false)]
			public bool ShowUploadLogTextBox { get; set; }
			[DataMember(IsRequired = false)]
			public bool ShowPackages { get; set; }
			public List<string> AllowedDrawingExtension { get; set; }
			public List<string> AllowedModelExtension { get; set; }
		}

		/// <summary>
		/// Returned by GetUploadData2; Folders and Files are separate lists, so
		/// PririLorFile.FolderID can be matched against PririLorFolder.ID.
		/// </summary>
		[Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = true)]
		public class PririLorUploadData
		{
			public List<PririLorColumn> Columns { get; set; }
			public List<PririLorFolder> Folders { get; set; }
			public List<PririLorFile> Files { get; set; }
			[DataMember(IsRequired = false)]
			public bool ShowStatusColumn { get; set; }
			[DataMember(IsRequired = false)]
			public List<PririLorPackageUploadItem> PackageUploadItems { get; set; }
			[DataMember(IsRequired = false)]
			public bool PackageRequired { get; set; }
		}

		/// <summary>
		/// ViewPoint, Direction, UpVector and the clipping planes use Double3 from the shared
		/// geometry namespace, while LocationState uses this class's own DoubleTwo and DoubleThree;
		/// SelectedElements and PeelingElements share one component type.
		/// </summary>
		[Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = true)]
		public class BoxCommentLocationModel
		{
			public string Guid { get; set; }
			public PostLocationImage Snapshot { get; set; }
			public string SnapshotCachePath { get; set; }
			public int? Index { get; set; }
			public Double3 ViewPoint { get; set; }
			public Double3 Direction { get; set; }
			public Double3 UpVector { get; set; }
			[DataMember(IsRequired = false)]
			public double? AspectRatio { get; set; }
			public double FieldOfView { get; set; }
			public double? ViewToWorldScale { get; set; }
			public CameraProjectionTypeEnum CameraProjectionType { get; set; }
			public List<BoxCommentLocationModelClippingPlane> ClippingPlanes { get; set; }
			public List<BoxCommentLocationModelComponent> SelectedElements { get; set; }
			public List<BoxCommentLocationModelColoring> ColorMappings { get; set; }
			public List<BoxCommentLocationModelComponent> PeelingElements { get; set; }
			public bool ElementsDefaultHidden { get; set; }
			public string ExcessiveBCFComponentsMessage { get; set; }
			public int? BuildingID { get; set; }
			public int? BuildingBaseID { get; set; }
			[DataMember(IsRequired = false)]
			public string BranchName { get; set; }
			public ViewLocationState LocationState { get; set; }
		}

		/// <summary>
		/// Properties here are KeyValueRPC_IDString pairs, not PririLorProperty objects; the ID
		/// members match those on PririLorFile but are separate copies.
		/// </summary>
		[Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = true)]
		public class BoxUploadMetaData
		{
			public string Filename { get; set; }
			public RPC_ID? MasterID { get; set; }
			[DataMember(IsRequired = false)]
			public RPC_ID? AreaFileID { get; set; }
			public RPC_ID? FolderID { get; set; }
			public List<KeyValueRPC_IDString> Properties { get; set; }
			[DataMember(IsRequired = false)]
			public RPC_ID? StatusCodeID { get; set; }
			[DataMember(IsRequired = false)]
			public string DbePdfFilePath { get; set; }
			[DataMember(IsRequired = false)]
			public RPC_ID? UploadLogID { get; set; }
			[DataMember(IsRequired = false)]
			public RPC_ID? SelectedPackageID { get; set; }
		}

		/// <summary>
		/// Has every member of PririLorFile, with Properties typed as CAD_BoxProperty, plus
		/// AssetTypeDropdown and StatusDropdown; the two classes are distinct types and are not
		/// interchangeable.
		/// </summary>
		[Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = true)]
		public class CAD_BoxFile
		{
			public string Name { get; set; }
			[DataMember(IsRequired = false)]
			public string ExistingBoxName { get; set; }
			public string ExternalID { get; set; }
			public RPC_ID? MasterID { get; set; }
			[DataMember(IsRequired = false)]
			public RPC_ID? AreaFileID { get; set; }
			public RPC_ID? FolderID { get; set; }
			public string Version { get; set; }
			public bool ModelFile { get; set; }
			public string AssetTypeName { get; set; }
			public List<CAD_BoxProperty> Properties { get; set; }
			[DataMember(IsRequired = false)]
			public bool StatusCodeRequired { get; set; }
			[DataMember(IsRequired = false)]
			public List<KeyValueRPC_IDString> SelectableStatusKeyValues { get; set; }
			[DataMember(IsRequired = false)]
			public RPC_ID? SelectedStatusID { get; set; }
			public string Path { get; set; }
			public CAD_Dropdown AssetTypeDropdown { get; set; }
			public CAD_Dropdown StatusDropdown { get; set; }
		}

		/// <summary>
		/// Element type of CAD_BoxFile.Properties and CAD_BoxUploadData.Properties; IsEditable and
		/// IsEdited are plain auto-properties, so nothing in this class keeps them related.
		/// </summary>
		[Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = true)]
		public class CAD_BoxProperty
		{
			public string PropertyName { get; set; }
			public bool IsEditable { get; set; }
			public bool IsEdited { get; set; }
			public RPC_ID PropertyDefinitionMasterID { get; set; }
			public PropertyTypeEnum PropertyType { get; set; }
			public string TextValue { get; set; }
			public DateTime? DateTimeValue { get; set; }
			public CAD_Dropdown DropdownValue { get; set; }
			public List<AssetTypeEnum> RequiredForAssetTypes { get; set; }
		}

		/// <summary>
		/// Returned by GetBoxUploadData; Properties sits next to ExistingFiles, whose items each
		/// carry their own Properties list.
		/// </summary>
		[Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = true)]
		public class CAD_BoxUploadData
		{
			public List<PririLorColumn> Columns { get; set; }
			public List<CAD_BoxProperty> Properties { get; set; }
			public List<CAD_BoxFile> ExistingFiles { get; set; }
		}

		/// <summary>
		/// SelectedKey, OriginalKey, SelectedEntry and Entries are independent auto-properties, so
		/// nothing here keeps the selection consistent with the entry list; used for CAD_BoxFile's
		/// two dropdowns and CAD_BoxProperty.DropdownValue.
		/// </summary>
		[Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = true)]
		public class CAD_Dropdown
		{
			public string Value { get; set; }
			public string SelectedKey { get; set; }
			public string OriginalKey { get; set; }
			public CAD_DropdownEntry SelectedEntry { get; set; }
			public List<CAD_DropdownEntry> Entries { get; set; }
		}

		/// <summary>
		/// Each plane is stored as two Double3 values, Location and Direction.
		/// </summary>
		[Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = true)]
		public class BoxCommentLocationModelClippingPlane
		{
			public Double3 Location { get; set; }
			public Double3 Direction { get; set; }
		}

		/// <summary>
		/// Color is a string, and the element is identified by IfcGuid with AuthoringToolID as an
		/// optional second ID.
		/// </summary>
		[Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = true)]
		public class BoxCommentLocationModelColoring
		{
			[DataMember(IsRequired = false)]
			public string AuthoringToolID { get; set; }
			public string IfcGuid { get; set; }
			public string Color { get; set; }
		}

		/// <summary>
		/// Shared by SelectedElements and PeelingElements in BoxCommentLocationModel; each element
		/// can carry three separate IDs.
		/// </summary>
		[Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = true)]
		public class BoxCommentLocationModelComponent
		{
			[DataMember(IsRequired = false)]
			public string AuthoringToolID { get; set; }
			public string IfcGuid { get; set; }
			public string UniqueID { get; set; }
		}

		/// <summary>
		/// Used only by ViewLocationState.MeasurePlane.
		/// </summary>
		[Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = true)]
		public class DoubleFour
		{
			public double X { get; set; }
			public double Y { get; set; }
			public double Z { get; set; }
			public double W { get; set; }
		}

		/// <summary>
		/// Used by View3, Dir3 and Click3 in ViewLocationState.
		/// </summary>
		[Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = true)]
		public class DoubleThree
		{
			public double X { get; set; }
			public double Y { get; set; }
			public double Z { get; set; }
		}

		/// <summary>
		/// Used by View2 and LatLon in ViewLocationState.
		/// </summary>
		[Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = true)]
		public class DoubleTwo
		{
			public double X { get; set; }
			public double Y { get; set; }
		}

		/// <summary>
		/// Key and Id are separate string members, so an entry can be looked up by either.
		/// </summary>
		[Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = true)]
		public class CAD_DropdownEntry
		{
			public string Key { get; set; }
			public string DisplayValue { get; set; }
			public string Details { get; set; }
			public string Id { get; set; }
		}

		/// <summary>
		/// Key is a non-nullable RPC_ID; used for SelectableStatusKeyValues and
		/// BoxUploadMetaData.Properties.
		/// </summary>
		[Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = true)]
		public class KeyValueRPC_IDString
		{
			public RPC_ID Key { get; set; }
			public string Value { get; set; }
		}

		/// <summary>
		/// Used for drawingExtenalAndName arguments, GetLanguage's result and ValidationResult's
		/// per-file lists.
		/// </summary>
		[Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = true)]
		public class KeyValueStringString
		{
			public string Key { get; set; }
			public string Value { get; set; }
		}

		/// <summary>
		/// Same shape as KeyValueStringString but a distinct type, so a list of one cannot be
		/// assigned to a member typed as the other; used by PostLocationImage.Metadata.
		/// </summary>
		[Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = true)]
		public class KeyValueShared
		{
			public string Key { get; set; }
			public string Value { get; set; }
		}

		/// <summary>
		/// Used by ViewLocationState.pointCloudViewCaptureGroupIDs.
		/// </summary>
		[Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = true)]
		public class KeyValueSharedIntString
		{
			public int Key { get; set; }
			public string Value { get; set; }
		}

		/// <summary>
		/// BoxLevelEnum has no member with value 0, so a newly built instance has BoxLevel equal to
		/// (BoxLevelEnum)0, not BoxLevelEnum.None; FieldLevel starts as FieldLevelEnum.None because
		/// that member is 0.
		/// </summary>
		[Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = true)]
		public class PluginProjectSetting
		{
			public string ProjectName { get; set; }
			public RPC_ID? ProjectID { get; set; }
			public int? SiteRightID { get; set; }
			public int? SiteID { get; set; }
			public List<CADModulesEnum> CADRights { get; set; }
			public List<ApplicationTypeEnum> ApplicationType { get; set; }
			public bool IsFavorited { get; set; }
			public string PhotoURL { get; set; }
			public bool IsBlocked { get; set; }
			[DataMember(IsRequired = false)]
			public bool MFARequired { get; set; }
			[DataMember(IsRequired = false)]
			public FieldLevelEnum FieldLevel { get; set; }
			[DataMember(IsRequired = false)]
			public BoxLevelEnum BoxLevel { get; set; }
			[DataMember(IsRequired = false)]
			public bool HasFolderAccess { get; set; }
		}

		/// <summary>
		/// Both members are nullable, so a user with no recorded project returns nulls rather than
		/// defaults.
		/// </summary>
		[Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = true)]
		public class PluginUserData
		{
			public RPC_ID? LatestProjectID { get; set; }
			public DateTime? LastLogProjectOpen { get; set; }
		}

		/// <summary>
		/// Carries the image bytes directly in Data alongside a FileName and an optional
		/// BinaryStoreGuid.
		/// </summary>
		[Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = true)]
		public class PostLocationImage
		{
			public List<KeyValueShared> Metadata { get; set; }
			public byte[] Data { get; set; }
			public LocationImageTypeEnum Type { get; set; }
			public string FileName { get; set; }
			[DataMember(IsRequired = false)]
			public string BinaryStoreGuid { get; set; }
		}

		/// <summary>
		/// FolderID is a non-nullable long, unlike the RPC_ID? FolderID on PririLorFile and
		/// BoxUploadMetaData.
		/// </summary>
		[Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = true)]
		public class ValidateFileNameData
		{
			public string FileName { get; set; }
			public string GUID { get; set; }
			public long FolderID { get; set; }
		}

		/// <summary>
		/// Returned by ValidateFileNamingTemplates, ValidateFiles2 and ValidateFiles3; member names
		/// are lowercase and must be used as written, and the per-file lists are
		/// KeyValueStringString pairs.
		/// </summary>
		[Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = true)]
		public class ValidationResult
		{
			public List<string> errors { get; set; }
			public List<string> warnings { get; set; }
			[DataMember(IsRequired = false)]
			public string overAllError { get; set; }
			[DataMember(IsRequired = false)]
			public List<KeyValueStringString> fileGUIDToError { get; set; }
			[DataMember(IsRequired = false)]
			public List<KeyValueStringString> fileGUIDToWarnings { get; set; }
			[DataMember(IsRequired = false)]
			public List<KeyValueStringString> fileGUIDServerError { get; set; }
		}

		/// <summary>
		/// View2 and LatLon are DoubleTwo, View3, Dir3 and Click3 are DoubleThree, and MeasurePlane
		/// is DoubleFour; every reference-typed member may be null.
		/// </summary>
		[Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = true)]
		public class ViewLocationState
		{
			public ViewStateEnum ViewState { get; set; }
			public int? BuildingBaseID { get; set; }
			public string DrawingExternalID { get; set; }
			public int? DrawingID { get; set; }
			public string LevelExternalID { get; set; }
			public DoubleTwo View2 { get; set; }
			public DoubleThree View3 { get; set; }
			public DoubleThree Dir3 { get; set; }
			public DoubleThree Click3 { get; set; }
			public DoubleTwo LatLon { get; set; }
			public double? ZoomLevel { get; set; }
			public List<string> SelectedElementUniqueIDs { get; set; }
			public List<string> PeelData { get; set; }
			public List<double> ClippingData { get; set; }
			public RPC_ID? CaptureItemID { get; set; }
			public string FilterDescriptor { get; set; }
			public List<int> WorkPackageFilterIDs { get; set; }
			public DoubleFour MeasurePlane { get; set; }
			public string Measurements { get; set; }
			public string ViewPortExternalID { get; set; }
			public List<KeyValueSharedIntString> pointCloudViewCaptureGroupIDs { get; set; }
			public RPC_ID? ActiveCustomMapProviderID { get; set; }
			public int? ActiveMapProviderType { get; set; }
			public string MapOverlayState { get; set; }
		}

		/// <summary>
		/// Unknown is 0, so an unset ApplicationTypeEnum reads as Unknown.
		/// </summary>
		[Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = true)]
		public enum ApplicationTypeEnum
		{
			Unknown = 0,
			CalbedexQA = 1,
			CalbedexBV = 2,
			CalbedexFM = 3,
			CalbedexBP = 4,
			CalbedexFreeBIM = 5,
			PureBIM = 666,
		}

		/// <summary>
		/// No member has value 0, so default(AssetTypeEnum) is not a named value.
		/// </summary>
		[Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = true)]
		public enum AssetTypeEnum
		{
			Document = 1,
			Drawing = 2,
			Model = 3,
			Building = 4,
			Area = 5,
		}

		/// <summary>
		/// None is 1, not 0, so default(BoxLevelEnum) is an unnamed value rather than None.
		/// </summary>
		[Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = true)]
		public enum BoxLevelEnum
		{
			None = 1,
			Linked = 2,
			Light = 3,
			Standard = 4,
			Pro = 5,
		}

		/// <summary>
		/// No member has value 0, so default(CADModulesEnum) is not a named value.
		/// </summary>
		[Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = true)]
		public enum CADModulesEnum
		{
			Comments = 1,
			Upload = 2,
			ClashDetection = 3,
			ModelSelection = 4,
			ModelValidation = 5,
		}

		/// <summary>
		/// No member has value 0; the constructor stores this value and NewCommand sends it with
		/// each command.
		/// </summary>
		[Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = true)]
		public enum CADProgramEnum
		{
			Revit = 1,
			ArchiCAD = 2,
			Navisworks = 3,
			Tekla = 4,
		}

		/// <summary>
		/// None is 0 and is the default for BoxCommentLocationModel.CameraProjectionType.
		/// </summary>
		[Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = true)]
		public enum CameraProjectionTypeEnum
		{
			None = 0,
			Perspective = 1,
			Orthographic = 2,
		}

		/// <summary>
		/// FieldLegacy is -1, below None at 0, so comparisons such as level &gt; None exclude it.
		/// </summary>
		[Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = true)]
		public enum FieldLevelEnum
		{
			FieldLegacy = -1,
			None = 0,
			FieldBasic = 1,
			FieldStandard = 2,
			FieldPro = 3,
		}

		/// <summary>
		/// Location3D is 0 and is therefore the default image type.
		/// </summary>
		[Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = true)]
		public enum LocationImageTypeEnum
		{
			Location3D = 0,
			Location2DNear = 1,
			Location2DOverview = 2,
		}

		/// <summary>
		/// Invalid is declared last but has value 0, so default(PropertyTypeEnum) is Invalid; the
		/// other members run from 1 to 34 with no gaps.
		/// </summary>
		[Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = true)]
		public enum PropertyTypeEnum
		{
			Text = 1,
			Integer = 2,
			Float = 3,
			Boolean = 4,
			Date = 5,
			Enum = 6,
			Color = 7,
			BIMRoomProperty = 8,
			Timespan = 9,
			Document = 10,
			Company = 11,
			Zone = 12,
			DateTime = 13,
			Note = 14,
			User = 15,
			Signature = 16,
			Conditional = 17,
			MultiSelectList = 18,
			Person = 19,
			MultiSelectPerson = 20,
			ProjectCompany = 21,
			BimElementProperty = 22,
			ESPDDocument = 23,
			RoomProperty = 24,
			Severity = 25,
			SafetyCategory = 26,
			SafetySubcategory = 27,
			Delimiter = 28,
			SoldUnitObservation = 29,
			URL = 30,
			ZoneProperty = 31,
			MultiSelectProjectCompany = 32,
			Long = 33,
			SnowflakeID = 34,
			Invalid = 0,
		}

		/// <summary>
		/// Undefined is 0 and is the default view state.
		/// </summary>
		[Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = true)]
		public enum ViewStateEnum
		{
			Undefined = 0,
			VS2D = 1,
			VS2D3D = 2,
			VS3D = 3,
			VS3D3D = 4,
			VS2DImage360 = 5,
			VSMap = 6,
			VSMapImage360 = 7,
		}
	}
}
