/*
 * Defines a dropdown-type file property with fixed master id -988 that holds a status picked from
 * a list of entries. A file gets its value in one of two ways: ApplyBoxStatus copies each file's
 * BoxData.SelectedStatusId into the matching entry, or TrySetValue selects an entry by key. Either
 * way, SelectedEntry, SelectedKey and TextValue are set together. GetSelectedKey and
 * GetSelectedDisplayValue read the chosen entry back, returning null whenever any link in the
 * chain is missing.
 */
using Calbedex.Plugins.Core.DataLayer.RPC.RvtFm.DataAccess;
using Calbedex.Plugins.Core.RPC;
using Calbedex.Plugins.Core.Upload.Configuration.CADConfig.Models;
using Calbedex.Plugins.Core.Upload.Configuration.JsonConfigUpdate.Services;
using Calbedex.Plugins.Core.Upload.Extensions;
using Calbedex.Plugins.Core.Upload.RPC.Models;
using Calbedex.Plugins.Core.Upload.Workflows.Services;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

internal sealed partial class BoxStatusPropertyDefinition : PropertyDefinitionBase
{
	static BoxStatusPropertyDefinition()
	{
		// Assigned in the static constructor, so the id is set before any static lookup or
		// instance method reads it.
		BoxStatusPropertyDefinition.PropertyId = (EntityId)(-988L);
	}
	[SpecialName]
	public override string GetPropertyName()
	{
		return this.DisplayName;
	}
	[SpecialName]
	public override EntityId GetPropertyDefinitionMasterId()
	{
		return BoxStatusPropertyDefinition.PropertyId;
	}
	[SpecialName]
	public override PropertyTypeEnum GetPropertyType()
	{
		// Enum matches the CAD_Dropdown that CreatePropertyDefinition attaches, since values are
		// picked from its entries.
		return PropertyTypeEnum.Enum;
	}
	[SpecialName]
	public override List<AssetType> GetRequiredForAssetTypes()
	{
		return new List<AssetType>
		{
			AssetType.Model,
			AssetType.IFC,
			AssetType.Drawing,
			AssetType.View
		};
	}
	[SpecialName]
	public override int GetSortOrder()
	{
		return 200;
	}
	[SpecialName]
	public override int GetDisplayWidth()
	{
		return 5;
	}
	[SpecialName]
	public override bool IsEnabled()
	{
		return true;
	}
	/// <summary>
	/// Returns null for a null file, a missing property, a missing dropdown or no selected entry;
	/// otherwise the selected entry's Key.
	/// </summary>
	public static string GetSelectedKey(PluginWeb_File pluginWeb_File)
	{
		PluginWeb_Property propertyIfExists = pluginWeb_File?.GetPropertyIfExists(BoxStatusPropertyDefinition.PropertyId);
		if (propertyIfExists != null)
		{
			return propertyIfExists.DropdownValue?.SelectedEntry?.Key;
		}
		return null;
	}
	/// <summary>
	/// Same null chain as GetSelectedKey but yields DisplayValue; GetDisplayValue delegates here.
	/// </summary>
	public static string GetSelectedDisplayValue(PluginWeb_File pluginWeb_File)
	{
		PluginWeb_Property propertyIfExists = pluginWeb_File?.GetPropertyIfExists(BoxStatusPropertyDefinition.PropertyId);
		if (propertyIfExists != null)
		{
			return propertyIfExists.DropdownValue?.SelectedEntry?.DisplayValue;
		}
		return null;
	}
	/// <summary>
	/// Files without this property, without a selected status id, or whose id has no matching entry
	/// are left unchanged rather than cleared.
	/// </summary>
	public override void ApplyBoxStatus(UploadContext _, List<PluginWeb_File> batch)
	{
		foreach (PluginWeb_File current in batch)
		{
			PluginWeb_Property pluginWeb_Property = FindProperty(current);
			if (pluginWeb_Property == null)
			{
				continue;
			}
			if (current.BoxData?.SelectedStatusId == null)
			{
				continue;
			}
			// The nullable id is turned into a string and compared exactly with each entry Key,
			// e.g. SelectedStatusId 3 matches only an entry keyed "3". A null StatusDropdown gives
			// null and the file is skipped.
			CAD_DropdownEntry cAD_DropdownEntry = current.BoxData.StatusDropdown?.Entries.Find(entry => entry.Key == current.BoxData.SelectedStatusId.Value.ToString());
			if (cAD_DropdownEntry == null)
			{
				continue;
			}
			pluginWeb_Property.DropdownValue.SelectedEntry = cAD_DropdownEntry;
			pluginWeb_Property.DropdownValue.SelectedKey = cAD_DropdownEntry.Key;
			pluginWeb_Property.TextValue = cAD_DropdownEntry.DisplayValue;
		}
	}
	public override PluginWeb_Property CreatePropertyDefinition()
	{
		return new PluginWeb_Property
		{
			PropertyName = this.GetPropertyName(),
			RequiredForAssetTypes = AssetTypeConverter.ToPropertyAssetTypes(this.GetRequiredForAssetTypes()),
			PropertyDefinitionMasterID = this.GetPropertyDefinitionMasterId(),
			PropertyType = this.GetPropertyType(),
			DropdownValue = new CAD_Dropdown
			{
				Entries = BoxStatusPropertyDefinition.StatusEntries
			},
			TextValue = null
		};
	}
	/// <summary>
	/// Always reports success with an empty result; the real value comes from ApplyBoxStatus or
	/// TrySetValue.
	/// </summary>
	public override bool TryResolveValue(UploadContext _, PluginWeb_File __, out string result)
	{
		result = string.Empty;
		return true;
	}
	public override bool ShouldIncludeFile(List<PluginWeb_Folder> _, PluginWeb_File __)
	{
		return true;
	}
	public override string GetDisplayValue(PluginWeb_File file)
	{
		return BoxStatusPropertyDefinition.GetSelectedDisplayValue(file);
	}
	/// <summary>
	/// Depends only on the Box feature flag and does not inspect any file values.
	/// </summary>
	public override bool HasAnyValue(UploadContext _)
	{
		return FeatureFlags.IsBoxEnabled();
	}
	protected override bool TrySetValue(UploadContext context, PluginWeb_File pluginWeb_File, PluginWeb_Property pluginWeb_Property, object id, ref string errorMessages)
	{
		if (pluginWeb_Property == null)
		{
			errorMessages = "ɃɜɏɗɜɆɈɌɏƠɃɗɈɃɚɃɛƠɝɄɆɗɟƠɗɚɘɄƠɚɘȮƠɃƟɏɚƠȍȉȎȈȍȒƂƠɛɄƒɟȳƠȳɓƠɊɄɛɚɞɘɜɗƂƠɟɆƒƥɗɄɗʆɆɞưƠȗɆɃưƠɗɆƠɗɈɆƠɞɃɛɚɄˆɟɜɔɄʆȊƂƠʆɎȳɄƠȑȍȎȈȍȒƂȢƠɗɆƠ";
			return false;
		}
		// Convert.ToString lets both a number and a string id match, e.g. 7 and "7" both find key
		// "7".
		string key = Convert.ToString(id);
		CAD_DropdownEntry cAD_DropdownEntry = pluginWeb_Property.DropdownValue.Entries.Find(entry => entry.Key == key);
		if (cAD_DropdownEntry == null)
		{
			// An unknown key leaves the current selection untouched and returns false with a
			// message formatted with the id.
			errorMessages = string.Format("ǕʌȐʒʌǿǭǑǒⱼǰȖǙǜȊǞǙǯⱼǤǢǝǜǑǖⱼǗǥǮ⇮ⱼǒⱼFǽⱼǰǭǜǢⱼǩⱼǼȀǷǄⱼǔǯǜǰǅǭǴǤⱼǑǸǞⱼǭǰǳǸǣǧǳⱼǋǭǜǧǴⳒⱼDzǯⱼǷǭǯⱼǤǯǜⱼǩǯǰǭǷǮⱼǳǫǸǧⰱȒȄǽⱼǕʌƴƆǿǭǑǒʄ", id);
			return false;
		}
		pluginWeb_Property.DropdownValue.SelectedEntry = cAD_DropdownEntry;
		pluginWeb_Property.DropdownValue.SelectedKey = cAD_DropdownEntry.Key;
		pluginWeb_Property.TextValue = cAD_DropdownEntry.DisplayValue;
		return true;
	}
	public override bool CanApply(UploadContext _, List<PluginWeb_File> __)
	{
		return true;
	}
}
