/*
 * Defines a Date-type file property with master id -989 that records when each file was last
 * uploaded. ApplyLastUploadDates parses each file's LastUpload string and stores it both as
 * DateTimeValue and as text, unless ShouldSkipLastUpload rules the file out. The property cannot
 * be resolved or set per file: TryResolveValue returns false, so TrySetValue always fails with an
 * error naming the file. GetDisplayValue reads back the stored DateTimeValue.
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

internal sealed class LastUploadDatePropertyDefinition : PropertyDefinitionBase
{
	[SpecialName]
	public override string GetPropertyName()
	{
		return StringResolver.Resolve("碞寷导宼和宕寶寽寯导宕宥寺寣导宻宽寮寶宫宻宍宰宽寶寶和寯宍宥宛客寳寫扉宕品客摈搈寏");
	}
	[SpecialName]
	public override EntityId GetPropertyDefinitionMasterId()
	{
		return (EntityId)(-989L);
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
		return 175;
	}
	[SpecialName]
	public override int GetDisplayWidth()
	{
		return 4;
	}
	[SpecialName]
	public override bool IsEnabled()
	{
		return true;
	}
	[SpecialName]
	public override PropertyTypeEnum GetPropertyType()
	{
		return PropertyTypeEnum.Date;
	}
	public override PluginWeb_Property CreatePropertyDefinition()
	{
		PluginWeb_Property pluginWeb_Property = new PluginWeb_Property();
		pluginWeb_Property.PropertyName = this.GetPropertyName();
		pluginWeb_Property.RequiredForAssetTypes = AssetTypeConverter.ToPropertyAssetTypes(this.GetRequiredForAssetTypes());
		pluginWeb_Property.PropertyDefinitionMasterID = this.GetPropertyDefinitionMasterId();
		pluginWeb_Property.PropertyType = this.GetPropertyType();
		pluginWeb_Property.TextValue = null;
		pluginWeb_Property.DropdownValue = null;
		return pluginWeb_Property;
	}
	public override bool HasAnyValue(UploadContext _)
	{
		return true;
	}
	/// <summary>
	/// Always fails, which is what makes TrySetValue below report an error.
	/// </summary>
	public override bool TryResolveValue(UploadContext _, PluginWeb_File __, out string result)
	{
		result = string.Empty;
		return false;
	}
	/// <summary>
	/// Returns false for every file, whatever folders are passed.
	/// </summary>
	public override bool ShouldIncludeFile(List<PluginWeb_Folder> _, PluginWeb_File __)
	{
		return false;
	}
	public override void ApplyLastUploadDates(UploadContext _, List<PluginWeb_File> batch)
	{
		foreach (PluginWeb_File current in batch)
		{
			PluginWeb_Property pluginWeb_Property = FindProperty(current);
			// Missing property or a skip decision leaves the file untouched and moves to the next
			// one.
			if (pluginWeb_Property == null || this.ShouldSkipLastUpload(current))
			{
				continue;
			}
			try
			{
				DateTime datetime;
				// TryParse follows the current culture; a null, empty or unparsable LastUpload
				// returns false and leaves the existing values in place.
				if (DateTime.TryParse(current.LastUpload, out datetime))
				{
					pluginWeb_Property.DateTimeValue = new DateTime?(datetime);
					// Default ToString uses the current culture, the same format GetDisplayValue
					// produces, so text and display agree.
					pluginWeb_Property.TextValue = datetime.ToString();
				}
			}
			catch (Exception exception)
			{
				// A failure is logged with the file name, and the loop carries on with the rest of
				// the batch.
				Logger.Error("\u0754炪畝畛晟暡囥喌喨炬炲炷炱炼炽炰炼炮戸" + current.FileName, exception);
			}
		}
	}
	protected override bool TrySetValue(UploadContext context, PluginWeb_File pluginWeb_File, PluginWeb_Property pluginWeb_Property, object id, ref string errorMessages)
	{
		string result;
		// TryResolveValue in this class always returns false, so this method always sets the
		// message and returns false.
		if (this.TryResolveValue(context, pluginWeb_File, out result))
		{
			return true;
		}
		errorMessages = "碞寷封寽寯实宻实寿谿□和" + pluginWeb_File.NativeCadName + "□务宲导寳导宻宨扩忿怊宖寸客宼宥宛扵品実寿寳宨宥寶尅□声宨实扻";
		return false;
	}
	public override string GetDisplayValue(PluginWeb_File file)
	{
		PluginWeb_Property pluginWeb_Property = FindProperty(file);
		if (pluginWeb_Property != null)
		{
			DateTime? dateTimeValue = pluginWeb_Property.DateTimeValue;
			if (dateTimeValue == null)
			{
				return null;
			}
			// After the null check, GetValueOrDefault returns the stored date itself.
			return dateTimeValue.GetValueOrDefault().ToString();
		}
		return null;
	}
	public override bool CanApply(UploadContext _, List<PluginWeb_File> __)
	{
		return true;
	}
	/// <summary>
	/// Returns true only when every condition holds: the file is non-null and a model, legacy
	/// upload is off, Box is on, LastUpload is non-empty, and BoxData.Version equals the table
	/// string. Any failed check returns false, so the date is applied.
	/// </summary>
	private bool ShouldSkipLastUpload(PluginWeb_File pluginWeb_File)
	{
		if (pluginWeb_File == null)
		{
			return false;
		}
		if (!pluginWeb_File.IsModel())
		{
			return false;
		}
		if (!FeatureFlags.IsLegacyUpload() && FeatureFlags.IsBoxEnabled())
		{
			if (string.IsNullOrEmpty(pluginWeb_File.LastUpload))
			{
				return false;
			}
			// A null BoxData gives a null Version, which does not equal the table string, so the
			// file is not skipped.
			if (pluginWeb_File.BoxData?.Version == StringTable.Get(-587918958))
			{
				return true;
			}
		}
		return false;
	}
}
