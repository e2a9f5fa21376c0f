/*
 * Supplies the dropdown-typed upload property whose master id is fixed at -988. It is required for
 * model, IFC, drawing and view assets. CreateProperty builds it with entries from dbj and nothing
 * selected. A value is set either by TrySetDropdownValue, which looks up an entry by key, or by
 * ApplyStatusValues, which copies the selected status of a matching existing box file from the
 * upload context. Both paths write SelectedEntry, SelectedKey and TextValue together. The static
 * readers return that selection, and ValidateSelection rejects a present property that has nothing
 * selected.
 */
using System;
using System.Collections.Generic;
using Calbedex.Plugins.Core.RPC;
using Calbedex.Plugins.Core.Upload.RPC.Models;

internal sealed partial class EnumPropertyProvider : PropertyProviderBase
{
	static EnumPropertyProvider()
	{
		// Every lookup in this class, the static readers included, goes through this id, so
		// properties that are created and properties that are read back must share it.
		EnumPropertyProvider.dropdownMasterId = (EntityId)(-988L);
	}

	public override string GetPropertyName()
	{
		EnumPropertyProvider provider = this;
		// The name comes from the instance member dbh, not from a constant.
		string result = provider.dbh;
		return result;
	}

	public override EntityId GetPropertyDefinitionId()
	{
		return EnumPropertyProvider.dropdownMasterId;
	}

	public override PropertyTypeEnum GetPropertyType()
	{
		return PropertyTypeEnum.Enum;
	}

	public override List<AssetType> GetRequiredAssetTypes()
	{
		return new List<AssetType>
		{
			AssetType.Model,
			AssetType.IFC,
			AssetType.Drawing,
			AssetType.View
		};
	}

	public override int GetSortOrder()
	{
		return 200;
	}

	public override int GetMaxLength()
	{
		return 5;
	}

	public static string GetDropdownKey(PluginWeb_File file)
	{
		// A null file gives null through the null-conditional call, and so does a file without the
		// property. A property with no dropdown or no selected entry also gives null, through the
		// chained null checks that follow.
		PluginWeb_Property propertyIfExists = file?.GetPropertyIfExists(EnumPropertyProvider.dropdownMasterId);
		bool flag = propertyIfExists != null;
		string result;
		if (flag)
		{
			CAD_Dropdown dropdownValue = propertyIfExists.DropdownValue;
			string text = ((dropdownValue != null) ? dropdownValue.SelectedEntry : null)?.Key;
			bool flag2 = text == null;
			if (flag2)
			{
				text = null;
			}
			result = text;
		}
		else
		{
			result = null;
		}
		return result;
	}

	public static string GetDropdownDisplayValue(PluginWeb_File file)
	{
		// Mirrors GetDropdownKey but returns the selected entry's DisplayValue, and
		// GetDisplayValue relies on it.
		PluginWeb_Property propertyIfExists = file?.GetPropertyIfExists(EnumPropertyProvider.dropdownMasterId);
		bool flag = propertyIfExists != null;
		string result;
		if (flag)
		{
			CAD_Dropdown dropdownValue = propertyIfExists.DropdownValue;
			string text = ((dropdownValue != null) ? dropdownValue.SelectedEntry : null)?.DisplayValue;
			bool flag2 = text == null;
			if (flag2)
			{
				text = null;
			}
			result = text;
		}
		else
		{
			result = null;
		}
		return result;
	}

	/// <summary>
	/// For each file that carries this property, finds its existing box file and copies in the
	/// entry whose key matches that box file's selected status. The property stays unchanged in
	/// each of these cases: the file lacks the property, dgp returns null, no box file matches, no
	/// status is selected, or no entry matches.
	/// </summary>
	public override void ApplyStatusValues(UploadContext context, List<PluginWeb_File> files)
	{
		// One matcher serves the whole loop, and its file field is reassigned before each Find so
		// the predicate compares against the current file.
		EnumPropertyProvider.ExternalIdMatcher externalIdMatcher = new EnumPropertyProvider.ExternalIdMatcher();
		foreach (PluginWeb_File pluginWeb_File in files)
		{
			externalIdMatcher.file = pluginWeb_File;
			PluginWeb_Property pluginWeb_Property = this.azt(externalIdMatcher.file);
			bool flag = pluginWeb_Property == null;
			if (!flag)
			{
				bool flag2 = context.gjq().dgp() != null;
				if (flag2)
				{
					EnumPropertyProvider.StatusMatcher statusMatcher = new EnumPropertyProvider.StatusMatcher();
					// Find returns the first box file that MatchesExternalId accepts, so when
					// several match, the order of ExistingFiles decides which one is used.
					statusMatcher.boxFile = context.gjq().dgp().ExistingFiles.Find(new Predicate<CAD_BoxFile>(externalIdMatcher.MatchesExternalId));
					bool flag3 = statusMatcher.boxFile != null;
					if (flag3)
					{
						EntityId? selectedStatusID = statusMatcher.boxFile.SelectedStatusID;
						bool flag4 = selectedStatusID != null;
						if (flag4)
						{
							selectedStatusID = statusMatcher.boxFile.SelectedStatusID;
							bool flag5 = selectedStatusID != null;
							if (flag5)
							{
								// A null StatusDropdown short-circuits to a null entry, which
								// skips the update.
								CAD_DropdownEntry cad_DropdownEntry = statusMatcher.boxFile.StatusDropdown?.Entries.Find(new Predicate<CAD_DropdownEntry>(statusMatcher.MatchesSelectedStatus));
								bool flag6 = cad_DropdownEntry != null;
								if (flag6)
								{
									// These three assignments keep selection, key and text in
									// step, as TrySetDropdownValue does. DropdownValue must be
									// non-null here, or the assignment throws.
									pluginWeb_Property.DropdownValue.SelectedEntry = cad_DropdownEntry;
									pluginWeb_Property.DropdownValue.SelectedKey = cad_DropdownEntry.Key;
									pluginWeb_Property.TextValue = cad_DropdownEntry.DisplayValue;
								}
							}
						}
					}
				}
			}
		}
	}

	public override PluginWeb_Property CreateProperty()
	{
		// The new property has no selected entry and a null TextValue, so ValidateSelection
		// rejects it until a value is set.
		return new PluginWeb_Property
		{
			PropertyName = this.GetPropertyName(),
			RequiredForAssetTypes = AssetTypeHelper.kkj(this.GetRequiredAssetTypes()),
			PropertyDefinitionMasterID = this.GetPropertyDefinitionId(),
			PropertyType = this.GetPropertyType(),
			DropdownValue = new CAD_Dropdown
			{
				Entries = EnumPropertyProvider.dbj
			},
			TextValue = null
		};
	}

	public override bool TryValidate(UploadContext context, PluginWeb_File file, out string errorMessage)
	{
		// Succeeds for every file with an empty message, because the check for a missing selection
		// is done in ValidateSelection.
		errorMessage = string.Empty;
		return true;
	}

	public override bool IsFileExcluded(List<PluginWeb_Folder> folders, PluginWeb_File file)
	{
		// Returns true for every file, whatever the folders are.
		return true;
	}

	public override string GetDisplayValue(PluginWeb_File file)
	{
		return EnumPropertyProvider.GetDropdownDisplayValue(file);
	}

	public override bool HasStatusRequirement(UploadContext context)
	{
		// Gives false for a null context or a null dgp result. Otherwise it gives true as soon as
		// any existing box file has StatusCodeRequired set.
		bool result = context != null && context.gjq().dgp() != null && context.gjq().dgp().ExistingFiles.Exists(new Predicate<CAD_BoxFile>(EnumPropertyProvider.StatusRequiredFilter.instance.IsStatusCodeRequired));
		return result;
	}

	public override bool ValidateSelection(PluginWeb_File file, PluginWeb_Property property, out string errorMessage)
	{
		// A null property is passed on to the base check. Only a present property with no dropdown
		// or no selected entry fails here, and file.Name is read only in that branch.
		bool flag = property != null && (property.DropdownValue == null || property.DropdownValue.SelectedEntry == null);
		if (flag)
		{
			errorMessage = "Файл " + file.Name + " не может иметь поле \"Шифр\" незаполненным.";
			return false;
		}
		return base.ValidateSelection(file, property, out errorMessage);
	}

	protected override bool TrySetDropdownValue(UploadContext context, PluginWeb_File file, PluginWeb_Property property, object value, ref string errorMessage)
	{
		bool flag = property == null;
		bool result;
		if (flag)
		{
			errorMessage = "Ошибка установки значения свойству.";
			result = false;
		}
		else
		{
			// The cast needs value to be a string or null, and any other type throws
			// InvalidCastException. A null key matches only an entry whose Key is null.
			EnumPropertyProvider.KeyMatcher keyMatcher = new EnumPropertyProvider.KeyMatcher();
			keyMatcher.key = (string)value;
			// Entries must be non-null. An unknown key puts the value into the error message and
			// leaves the property untouched.
			CAD_DropdownEntry cad_DropdownEntry = property.DropdownValue.Entries.Find(new Predicate<CAD_DropdownEntry>(keyMatcher.MatchesKey));
			bool flag2 = cad_DropdownEntry == null;
			if (flag2)
			{
				errorMessage = string.Format("Не найдено значение {0} в списке.", value);
				result = false;
			}
			else
			{
				property.DropdownValue.SelectedEntry = cad_DropdownEntry;
				property.DropdownValue.SelectedKey = cad_DropdownEntry.Key;
				property.TextValue = cad_DropdownEntry.DisplayValue;
				result = true;
			}
		}
		return result;
	}

	public override bool CanApplyToFiles(UploadContext context, List<PluginWeb_File> files)
	{
		return true;
	}

	private static readonly EntityId dropdownMasterId;

	private sealed class StatusMatcher
	{
		internal bool MatchesSelectedStatus(CAD_DropdownEntry entry)
		{
			string text = entry.Key;
			EntityId value = this.boxFile.SelectedStatusID.Value;
			// Compares the entry key with the text that ToString gives for SelectedStatusID.
			// ApplyStatusValues checks that the id is non-null before this runs, since .Value
			// would otherwise throw.
			return text == value.ToString();
		}

		public CAD_BoxFile boxFile;
	}

	private sealed class ExternalIdMatcher
	{
		internal bool MatchesExternalId(CAD_BoxFile boxFile)
		{
			// Accepts a box file when the external ids are equal. Failing that, any box file
			// flagged ModelFile matches any file for which IsModel is true. Example: the ids
			// differ, boxFile.ModelFile is true and file.IsModel() is true, so the match succeeds
			// on model status alone.
			bool flag = boxFile.ExternalID == this.file.ExternalID;
			bool result;
			if (flag)
			{
				result = true;
			}
			else
			{
				bool flag2 = !boxFile.ModelFile;
				result = (!flag2 && this.file.IsModel());
			}
			return result;
		}

		public PluginWeb_File file;
	}

	[Serializable]
	private sealed class StatusRequiredFilter
	{
		internal bool IsStatusCodeRequired(CAD_BoxFile boxFile)
		{
			return boxFile.StatusCodeRequired;
		}

		/// <summary>
		/// This single shared instance supplies the predicate that HasStatusRequirement uses.
		/// </summary>
		public static readonly EnumPropertyProvider.StatusRequiredFilter instance = new EnumPropertyProvider.StatusRequiredFilter();
	}

	private sealed class KeyMatcher
	{
		internal bool MatchesKey(CAD_DropdownEntry entry)
		{
			string entryKey = entry.Key;
			// String equality here is ordinal, so key matching is case-sensitive.
			bool result = entryKey == this.key;
			return result;
		}

		public string key;
	}
}
