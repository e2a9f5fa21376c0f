/*
 * Shows a file's folder path as a text property with definition id -996, which can be edited only
 * when the move feature flag is on. UpdateFileProperties marks files whose FolderID is -1 as
 * editable and shows the root folder text for them. Every other file is locked to its current Path
 * with a reason, and CanUserEdit and ApplyFolderValue read that IsEditable flag back.
 * ApplyFolderValue moves a file by rewriting its FolderID, Path and property text together.
 * ValidateFiles clears this property's earlier messages and then records the server's per-file
 * name check results.
 */
#pragma warning disable 1591

using System;
using System.Collections.Generic;
using System.Linq;
using Calbedex.Plugins.Core.RPC;
using Calbedex.Plugins.Core.Upload.RPC.Models;

internal sealed class FolderPathProperty : CustomPropertyBase
{
	private readonly String propertyName;
	private readonly String rootFolderText;
	private readonly String notEditableReason;
	private readonly String validationSource;

	/// <summary>
	/// Resolves the display strings once per instance; validationSource is the tag under which
	/// ValidateFiles sets and clears file messages.
	/// </summary>
	public FolderPathProperty()
	{
		propertyName = ResourceFactory.GetString(ResourceStrings.Get(-697937630));
		rootFolderText = ResourceFactory.GetString(ResourceStrings.Get(-697937601));
		notEditableReason = ResourceFactory.GetString(ResourceStrings.Get(-697937647));
		validationSource = ResourceStrings.Get(-697937238);
	}

	#region Overrides of CustomPropertyBase

	public override String PropertyName()
	{
		return propertyName;
	}

	public override EntityId PropertyDefinitionMasterId()
	{
		return (EntityId)(-996L);
	}

	public override System.Collections.Generic.List<AssetType> RequiredForAssetTypes()
	{
		return new List<AssetType>() { AssetType.Model, AssetType.IFC, AssetType.Drawing, AssetType.View };
	}

	public override int MaxLength()
	{
		return 350;
	}

	public override int DisplayOrder()
	{
		return 3;
	}

	public override PropertyTypeEnum PropertyType()
	{
		return PropertyTypeEnum.Color;
	}

	public override PluginWeb_Property CreateDefaultProperty()
	{
		return new PluginWeb_Property
		{
			PropertyName = PropertyName(),
			PropertyDefinitionMasterID = PropertyDefinitionMasterId(),
			PropertyType = PropertyType(),
			TextValue = null,
			RequiredForAssetTypes = ListConverter.ToLongList(RequiredForAssetTypes()),
			DropdownValue = null,
		};
	}

	public override void UpdateFileProperties(UploadContext uploaderDetails, List<PluginWeb_File> files)
	{
		foreach(var file in files)
		{
			var omniClass1Property_MatchingFile = BoxFile_GetProperty(file);

			if(omniClass1Property_MatchingFile == null)
			{
				continue;
			}

			if(FeatureFlags.SupportsMove())
			{
				// With move support, a file whose FolderID is -1 stays editable and shows
				// rootFolderText instead of a path; the continue skips the locking below.
				if(file.FolderID.HasValue && (long)file.FolderID.Value == -1L)
				{
					omniClass1Property_MatchingFile.IsEditable = true;
					omniClass1Property_MatchingFile.TextValue = rootFolderText;
					continue;
				}
			}

			omniClass1Property_MatchingFile.IsEditable = false;
			omniClass1Property_MatchingFile.EditableReason = notEditableReason;
			omniClass1Property_MatchingFile.TextValue = file.Path;
		}
	}

	public override Boolean CanUserEdit(UploadContext uploaderDetails, PluginWeb_File file, out String message)
	{
		message = String.Empty;
		// Without move support, editing is refused with a message before any per-file state is
		// checked.
		if (!FeatureFlags.SupportsMove())
		{
			message += ResourceStrings.Get(-697937267);
			return false;
		}
		var fileProperty = BoxFile_GetProperty(file);
		if (fileProperty == null)
		{
			return false;
		}
		if (!fileProperty.IsEditable)
		{
			message = notEditableReason;
		}
		return fileProperty.IsEditable;
	}

	public override Boolean CanAssignFolders(List<PluginWeb_Folder> folders, PluginWeb_File file)
	{
		return true;
	}

	public override Boolean IsFeatureEnabled(UploadContext file_upload_handler)
	{
		return FeatureFlags.SupportsMove();
	}

	protected override Boolean ApplyFolderValue(UploadContext file_upload_handler, PluginWeb_File file, PluginWeb_Property asset_property, object objNewValue, ref String stormLogMessage)
	{
		if (asset_property == null)
			return false;

		// A locked property returns true with only a log message, so the caller sees success while
		// FolderID and Path stay unchanged.
		if(!asset_property.IsEditable)
		{
			stormLogMessage = ResourceStrings.Get(-697937215) + file.Name;
			return true;
		}
		stormLogMessage = file.Name + ResourceStrings.Get(-697937369);

		// Convert.ToInt64 accepts any convertible value, such as a boxed int or the string "42".
		// The path is resolved under the project root before anything on the file changes.
		var folderId_New = Convert.ToInt64(objNewValue);

		var folderPath_New = FolderLookup.GetFolderPath((EntityId)folderId_New, file_upload_handler.GetProject().GetRootPath());

		file.FolderID = (EntityId)folderId_New;
		file.Path = folderPath_New;
		asset_property.TextValue = folderPath_New;
		return true;
	}

	public override String GetValueAsString(PluginWeb_File file)
	{
		var fileProperty = BoxFile_GetProperty(file);
		if (fileProperty != null)
		{
			return fileProperty.TextValue;
		}
		return String.Empty;
	}

	public override Boolean ValidateFiles(UploadContext uploaderDetails, List<PluginWeb_File> files)
	{
		// Select is deferred, so validationData is evaluated again by the loop and again by
		// ToList, each time building new objects. Files without a FolderID are sent as -1.
		var validationData = files.Select(file => new ValidateFileNameData
		{
			FileName = file.FileName,
			FolderID = (long)(file.FolderID ?? (EntityId)(-1L)),
			GUID = file.Guid
		});

		foreach (var data in validationData)
		{
			// Empty messages under validationSource clear the results of an earlier run.
			uploaderDetails.SetFileWarning(data.GUID, String.Empty, validationSource);
			uploaderDetails.SetFileError(data.GUID, String.Empty, validationSource);
		}

		var result = uploaderDetails.ValidateFileNames(validationData.ToList());
		// A null result returns false after the old messages have already been cleared.
		if (result == null)
		{
			return false;
		}

		if (result.fileGUIDToError != null && result.fileGUIDToError.Any())
		{
			// Name errors and server errors are both recorded as errors; only the warnings map
			// below is recorded as warnings.
			foreach (var entry in result.fileGUIDToError)
			{
				uploaderDetails.SetFileError(entry.Key, entry.Value, validationSource);
			}
		}

		if (result.fileGUIDServerError != null && result.fileGUIDServerError.Any())
		{
			foreach (var entry in result.fileGUIDServerError)
			{
				uploaderDetails.SetFileError(entry.Key, entry.Value, validationSource);
			}
		}

		if (result.fileGUIDToWarnings != null && result.fileGUIDToWarnings.Any())
		{
			foreach (var entry in result.fileGUIDToWarnings)
			{
				uploaderDetails.SetFileWarning(entry.Key, entry.Value, validationSource);
			}
		}

		return true;
	}
	#endregion
}
