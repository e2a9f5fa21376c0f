/*
 * Defines a dropdown property that holds a status entry under the fixed definition id -988 and is
 * required for model, IFC, drawing and view assets. CreateDefaultProperty starts each property
 * with statusEntries and nothing selected. UpdateFileProperties then preselects the entry that
 * matches the status of a corresponding existing file in the project's merge folder, and
 * ApplyDropdownValue can later change it by key. GetFileProperty_PreExtraction rejects a file
 * until an entry is selected. Both ways of selecting set SelectedEntry, SelectedKey and TextValue
 * together, so the three stay consistent.
 */
#pragma warning disable 1591

using System;
using System.Collections.Generic;
using Calbedex.Plugins.Core.RPC;
using Calbedex.Plugins.Core.Upload.RPC.Models;

internal sealed partial class DropdownProperty : CustomPropertyBase
{
	#region Static fields
	/// <summary>
	/// This is public and not readonly, and the helpers below look up a file's property by the same
	/// id, so it must match what PropertyDefinitionMasterId reports.
	/// </summary>
	public static EntityId Constant_omniClass1Status_ID = (EntityId)(-988L);
	#endregion

	#region Overrides of CustomPropertyBase

	public override String PropertyName()
	{
		return statusPropertyName;
	}

	public override EntityId PropertyDefinitionMasterId()
	{
		return Constant_omniClass1Status_ID;
	}

	public override PropertyTypeEnum PropertyType()
	{
		return PropertyTypeEnum.Enum;
	}

	public override System.Collections.Generic.List<AssetType> RequiredForAssetTypes()
	{
		return new List<AssetType>() { AssetType.Model, AssetType.IFC, AssetType.Drawing, AssetType.View };
	}

	public override int MaxLength()
	{
		return 200;
	}

	public override int DisplayOrder()
	{
		return 5;
	}

	/// <summary>
	/// A null file, a file without this property, or a property with no selection all give null
	/// instead of throwing.
	/// </summary>
	public static String GetSelectedKey(PluginWeb_File file)
	{
		PluginWeb_Property omniClass1Prop = file?.GetPropertyIfExists(Constant_omniClass1Status_ID);

		return omniClass1Prop?.DropdownValue?.SelectedEntry?.Key;
	}
	/// <summary>
	/// GetValueAsString uses this, so a file with no selection reports null, not an empty string.
	/// </summary>
	public static String GetSelectedDisplayValue(PluginWeb_File file)
	{
		PluginWeb_Property omniClass1Prop = file?.GetPropertyIfExists(Constant_omniClass1Status_ID);

		return omniClass1Prop?.DropdownValue?.SelectedEntry?.DisplayValue;
	}

	public override void UpdateFileProperties(UploadContext uploaderDetails, List<PluginWeb_File> files)
	{
		foreach(var file in files)
		{
			var omniClass1Status = BoxFile_GetProperty(file);

			if(omniClass1Status == null)
			{
				continue;
			}

			if(uploaderDetails.GetProject().GetMergeBoxFolder() != null)
			{
				// Takes the first existing file with the same ExternalID. When this file is a
				// model, it can instead take the first existing model file, whatever that file's
				// ExternalID is.
				var cadBoxFile = uploaderDetails.GetProject().GetMergeBoxFolder().ExistingFiles.Find(_2 => _2.ExternalID == file.ExternalID || (_2.ModelFile && file.IsModel()));
				if(cadBoxFile != null)
				{
					if (cadBoxFile.SelectedStatusID != null)
					{
						if (cadBoxFile.SelectedStatusID != null)
						{
							// Status ids are compared with entry keys as text, so a
							// SelectedStatusID of 12 selects the entry whose Key is "12". A
							// missing StatusDropdown or a key with no match leaves the default
							// unselected.
							CAD_DropdownEntry match = cadBoxFile.StatusDropdown?.Entries.Find(_ => _.Key == cadBoxFile.SelectedStatusID.Value.ToString());
							if (match != null)
							{
								omniClass1Status.DropdownValue.SelectedEntry = match;
								omniClass1Status.DropdownValue.SelectedKey = match.Key;
								omniClass1Status.TextValue = match.DisplayValue;
							}
						}
					}
				}
			}
		}
	}

	public override PluginWeb_Property CreateDefaultProperty()
	{
		var dropdown = new CAD_Dropdown();
		dropdown.Entries = statusEntries;
		return new PluginWeb_Property
		{
			PropertyName = PropertyName(),
			RequiredForAssetTypes = ListConverter.ToLongList(RequiredForAssetTypes()),
			PropertyDefinitionMasterID = PropertyDefinitionMasterId(),
			PropertyType = PropertyType(),
			DropdownValue = dropdown,
			TextValue = null,
		};
	}

	public override Boolean CanUserEdit(UploadContext uploaderDetails, PluginWeb_File file, out String message)
	{
		message = string.Empty;
		return true;
	}

	public override Boolean CanAssignFolders(List<PluginWeb_Folder> folders, PluginWeb_File file)
	{
		return true;
	}

	public override String GetValueAsString(PluginWeb_File file)
	{
		return GetSelectedDisplayValue(file);
	}

	public override Boolean HasExistingFiles(UploadContext uploaderDetails)
	{
		if (uploaderDetails != null && uploaderDetails.GetProject().GetMergeBoxFolder() != null)
		{
			return uploaderDetails.GetProject().GetMergeBoxFolder().ExistingFiles.Exists(_ => _.StatusCodeRequired);
		}

		return false;
	}

	public override Boolean GetFileProperty_PreExtraction(PluginWeb_File file, PluginWeb_Property property, out String errorMessage)
	{
		if(property == null || property.DropdownValue == null || property.DropdownValue.SelectedEntry == null)
		{
			// Fails with a message that includes the file name when no entry has been chosen; the
			// base class checks run only after that.
			errorMessage = ResourceStrings.Get(-697937389) + file.Name + ResourceStrings.Get(-697901071);
			return false;
		}

		return base.GetFileProperty_PreExtraction(file, property, out errorMessage);
	}
	protected override Boolean ApplyDropdownValue(UploadContext uploaderDetails, PluginWeb_File file, PluginWeb_Property asset_property, object objNewValue, ref String stormLogMessage)
	{
		if (asset_property == null)
		{
			stormLogMessage = ResourceStrings.Get(-697937289);
			return false;
		}

		var selectedStatusKey = (String)objNewValue;

		// An unknown key, a null one included, leaves the current selection untouched and puts the
		// requested value in the log message.
		var newSelectedEntry = asset_property.DropdownValue.Entries.Find(_ => _.Key == selectedStatusKey);

		if (newSelectedEntry == null)
		{
			stormLogMessage = string.Format(ResourceStrings.Get(-697936982), objNewValue);
			return false;
		}
		// Make sure that the Asset Property reflects the newly selected entry.
		asset_property.DropdownValue.SelectedEntry = newSelectedEntry;
		asset_property.DropdownValue.SelectedKey = newSelectedEntry.Key;
		asset_property.TextValue = newSelectedEntry.DisplayValue;

		return true;
	}

	public override Boolean ValidateFiles(UploadContext uploader_details, List<PluginWeb_File> modelsAndIfcs)
	{
		return true;
	}
	#endregion
}
