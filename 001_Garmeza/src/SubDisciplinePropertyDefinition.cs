/*
 * Defines a Text-type file property for sub-discipline, required only for Drawing and View assets,
 * whose id comes from CustomPropertyId.Subdiscipline. ApplySubDisciplineValues fills it per batch
 * from the session's discipline selection. That selection is either one constant value for every
 * file or a pattern resolved per file through the context's name resolver. HasAnyValue scans every
 * file in the session for non-blank text. TrySetValue and GetDisplayValue write and read TextValue
 * directly.
 */
using Calbedex.Plugins.Core.DataLayer.RPC.RvtFm.DataAccess;
using Calbedex.Plugins.Core.RPC;
using Calbedex.Plugins.Core.Upload.Configuration.CADConfig.Models;
using Calbedex.Plugins.Core.Upload.Configuration.JsonConfigUpdate.Services;
using Calbedex.Plugins.Core.Upload.RPC.Models;
using Calbedex.Plugins.Core.Upload.Workflows.Services;
using System;
using System.Collections.Generic;
using System.Linq;

internal sealed partial class SubDisciplinePropertyDefinition : PropertyDefinitionBase
{
	static SubDisciplinePropertyDefinition()
	{
		PropertyId = CustomPropertyId.Subdiscipline;
	}
	public static string ComposePropertyName()
	{
		// GetPropertyName and GetDescription return the same resolved string.
		return StringResolver.Resolve("发彐彶彚彶彐彶彨彴彂彇影彼彇彂彇彖彗彇影彤彨彚发彐彶彚彄彤彖彌彇彂彯彼彨彐彨彭彼彄彂彴彚彂彴当彶彂发彶彶彾彤彖彖彏彖彌彚彚彇彨彽彬");
	}
	[System.Runtime.CompilerServices.SpecialName]
	public override string GetPropertyName()
	{
		return SubDisciplinePropertyDefinition.ComposePropertyName();
	}
	[System.Runtime.CompilerServices.SpecialName]
	public override EntityId GetPropertyDefinitionMasterId()
	{
		return (EntityId)(long)SubDisciplinePropertyDefinition.PropertyId;
	}
	[System.Runtime.CompilerServices.SpecialName]
	public override List<AssetType> GetRequiredForAssetTypes()
	{
		return new List<AssetType>
		{
			AssetType.Drawing,
			AssetType.View
		};
	}
	[System.Runtime.CompilerServices.SpecialName]
	public override int GetSortOrder()
	{
		return 100;
	}
	[System.Runtime.CompilerServices.SpecialName]
	public override int GetDisplayWidth()
	{
		return 20;
	}
	[System.Runtime.CompilerServices.SpecialName]
	public override bool IsEnabled()
	{
		return true;
	}
	[System.Runtime.CompilerServices.SpecialName]
	public override PropertyTypeEnum GetPropertyType()
	{
		return PropertyTypeEnum.Text;
	}
	[System.Runtime.CompilerServices.SpecialName]
	public override string GetDescription()
	{
		return StringResolver.Resolve("发彐彶彚彶彐彶彨彴彂彇影彼彇彂彇彖彗彇影彤彨彚发彐彶彚彄彤彖彌彇彂彯彼彨彐彨彭彼彄彂彴彚彂彴当彶彂发彶彶彾彤彖彖彏彖彌彚彚彇彨彽彬");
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
	public static string GetSubDisciplineText(PluginWeb_File pluginWeb_File)
	{
		// Reads the text of property -993 only; returns null for a null file, a missing property
		// or a null TextValue.
		PluginWeb_Property propertyIfExists = pluginWeb_File?.GetPropertyIfExists((EntityId)(-993L));
		if (propertyIfExists != null)
		{
			string textValue = propertyIfExists.TextValue;
			if (textValue != null)
			{
				return textValue;
			}
		}
		return null;
	}
	/// <summary>
	/// Always fails; values come from ApplySubDisciplineValues or TrySetValue instead.
	/// </summary>
	public override bool TryResolveValue(UploadContext context, PluginWeb_File pluginWeb_File, out string result)
	{
		result = string.Empty;
		return false;
	}
	/// <summary>
	/// Returns false for every file.
	/// </summary>
	public override bool ShouldIncludeFile(List<PluginWeb_Folder> _, PluginWeb_File _2)
	{
		return false;
	}
	/// <summary>
	/// Returns true on the first session file whose property text is non-blank. Files without the
	/// property and whitespace-only text are ignored, so an empty session gives false.
	/// </summary>
	public override bool HasAnyValue(UploadContext context)
	{
		foreach (PluginWeb_File current in context.GetSession().Files)
		{
			PluginWeb_Property pluginWeb_Property = current.GetPropertyIfExists(this.GetPropertyDefinitionMasterId());
			if (pluginWeb_Property == null)
			{
				continue;
			}
			if (!string.IsNullOrWhiteSpace(pluginWeb_Property.TextValue))
			{
				return true;
			}
		}
		return false;
	}
	public override void ApplySubDisciplineValues(UploadContext context, List<PluginWeb_File> batch)
	{
		// Without a discipline selection in the settings, the batch is left unchanged.
		PluginWeb_DisciplineSelection disciplineSelection = context.GetSession().Settings.GetDisciplineSelection();
		if (disciplineSelection == null)
		{
			return;
		}
		foreach (PluginWeb_File current in batch)
		{
			PluginWeb_Property pluginWeb_Property = FindProperty(current);
			if (pluginWeb_Property == null)
			{
				continue;
			}
			// Constant mode writes ConstantValueSubDiscipline to every file that has the property,
			// even when that value is null or empty.
			if (disciplineSelection.ConstantSubDiscipline)
			{
				pluginWeb_Property.TextValue = disciplineSelection.ConstantValueSubDiscipline;
				continue;
			}
			// With no pattern set, files keep their current text.
			if (string.IsNullOrWhiteSpace(disciplineSelection.SubDiscipline))
			{
				continue;
			}
			// The resolver takes the file's NativeFileGuid and the pattern, so each file can get
			// its own value.
			pluginWeb_Property.TextValue = context.GetNameResolver().Resolve(current.NativeFileGuid, disciplineSelection.SubDiscipline);
		}
	}
	protected override bool TrySetValue(UploadContext context, PluginWeb_File fileToLinkTo, PluginWeb_Property property, object value, ref string errorMessages)
	{
		if (property != null)
		{
			// Convert.ToString of a null object gives an empty string, so a null value clears the
			// text instead of storing null.
			property.TextValue = Convert.ToString(value);
			return true;
		}
		// A null property yields a message built around the file's NativeCadName and returns
		// false.
		errorMessages = string.Concat(new string[]
		{
			"\u0540灟灶灟灙灆灘灋灎炂炅灴灱炇炊灲灍炉灹炎灪灳灿炵灐炐灉灍炂灢炋炎炔灐炇灘灱炮灻炂炵炋",
			fileToLinkTo.NativeCadName,
			"\u0540灆灘灘炈炉灌炽"
		});
		return false;
	}
	public override string GetDisplayValue(PluginWeb_File file)
	{
		PluginWeb_Property pluginWeb_Property = FindProperty(file);
		if (pluginWeb_Property != null)
		{
			return pluginWeb_Property.TextValue;
		}
		return null;
	}
	public override bool CanApply(UploadContext _, List<PluginWeb_File> __)
	{
		return true;
	}
}
