#pragma warning disable 1591

using System;
using System.Collections.Generic;
using Calbedex.Plugins.Core.Client.Build.Models.PririLor;
using Calbedex.Plugins.Core.RPC;
using Calbedex.Plugins.Core.Upload.RPC.Models;

internal sealed partial class DropdownProperty : FilePropertyHandler
{
	#region Static fields
	public static LongId Constant_omniClass1Status_ID = (LongId)(-988L);
	#endregion

	#region Overrides of CustomPropertyBase

	public override String GetDisplayName()
	{
		return statusPropertyName;
	}

	public override LongId GetPropertyDefinitionId()
	{
		return Constant_omniClass1Status_ID;
	}

	public override PropertyKind GetAssetKind()
	{
		return PropertyKind.List;
	}

	public override System.Collections.Generic.List<ViewKind> GetAssetTypes()
	{
		return new List<ViewKind>() { ViewKind.Model, ViewKind.IFC, ViewKind.Drawing, ViewKind.View };
	}

	public override int GetPriority()
	{
		return 200;
	}

	public override int ExpectedSmallestAmbit()
	{
		return 5;
	}

	public override bool SupportsEditing() => true;

	public static String GetSelectedKey(PluginWeb_File file)
	{
		PluginWeb_Property omniClass1Prop = file?.GetPropertyIfExists(Constant_omniClass1Status_ID);

		return omniClass1Prop?.DropdownValue?.SelectedEntry?.Key;
	}
	public static String GetSelectedDisplayValue(PluginWeb_File file)
	{
		PluginWeb_Property omniClass1Prop = file?.GetPropertyIfExists(Constant_omniClass1Status_ID);

		return omniClass1Prop?.DropdownValue?.SelectedEntry?.DisplayValue;
	}

	public override void ProcessFiles(UploadContext uploaderDetails, List<PluginWeb_File> files)
	{
		foreach(var file in files)
		{
			var omniClass1Status = FindPropertyFor(file);

			if(omniClass1Status == null)
			{
				continue;
			}

			if(file.BoxData != null)
			{
				var cadBoxFile = file.BoxData;
				if(cadBoxFile != null)
				{
					if (cadBoxFile.SelectedStatusId != null)
					{
						if (cadBoxFile.SelectedStatusId != null)
						{
							BoxPropertyDropdownEntry match = cadBoxFile.StatusDropdown?.Entries.Find(_ => _.Key == cadBoxFile.SelectedStatusId.Value.ToString());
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

	public override PluginWeb_Property GetEmptyPropertyObject()
	{
		var dropdown = new BoxPropertyDropdown();
		dropdown.Entries = statusEntries;
		return new PluginWeb_Property
		{
			PropertyName = GetDisplayName(),
			RequiredForAssetTypes = GetAssetTypes(),
			PropertyDefinitionMasterID = GetPropertyDefinitionId(),
			PropertyType = GetAssetKind(),
			DropdownValue = dropdown,
			TextValue = null,
		};
	}

	public override Boolean CheckEditable(UploadContext uploaderDetails, PluginWeb_File file, out String message)
	{
		message = string.Empty;
		return true;
	}

	public override Boolean IsRequiredFor(List<PluginWeb_Folder> folders, PluginWeb_File file)
	{
		return true;
	}

	public override String GetFileValue(PluginWeb_File file)
	{
		return GetSelectedDisplayValue(file);
	}

	public override Boolean IsRequired(UploadContext uploaderDetails)
	{
		if (uploaderDetails != null && uploaderDetails.GetUploadState2() != null)
		{
			return uploaderDetails.GetUploadState2().Files.Exists(_ => _.BoxData != null && _.BoxData.StatusCodeRequired);
		}

		return false;
	}

	public override Boolean IsPropertyValueValid(PluginWeb_File file, PluginWeb_Property property, out String errorMessage)
	{
		if(property == null || property.DropdownValue == null || property.DropdownValue.SelectedEntry == null)
		{
			errorMessage = ResourceStrings.Get(-697937389) + file.NativeCadName + ResourceStrings.Get(-697901071);
			return false;
		}

		return base.IsPropertyValueValid(file, property, out errorMessage);
	}
	protected override Boolean ValidateFileProperty(UploadContext uploaderDetails, PluginWeb_File file, PluginWeb_Property asset_property, object objNewValue, ref String stormLogMessage)
	{
		if (asset_property == null)
		{
			stormLogMessage = ResourceStrings.Get(-697937289);
			return false;
		}

		var selectedStatusKey = (String)objNewValue;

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

	public override Boolean CanProcess(UploadContext uploader_details, List<PluginWeb_File> modelsAndIfcs)
	{
		return true;
	}
	#endregion
}
