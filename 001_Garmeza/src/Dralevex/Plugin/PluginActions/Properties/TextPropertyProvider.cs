/*
 * Supplies the text-typed upload property with master id -994, required only for drawing and view
 * assets. CreateProperty builds it with null text and no dropdown. Its text is filled either by
 * TrySetTextValue from any value or by ApplyDisciplineValues from the discipline selection in the
 * upload context. GetFileTextValue and GetDisplayValue read the text back. HasAnyTextValue reports
 * whether any file in the context already has non-blank text.
 */
using System;
using System.Collections.Generic;
using Calbedex.Plugins.Core.RPC;
using Calbedex.Plugins.Core.Upload.RPC.Models;

internal sealed class TextPropertyProvider : PropertyProviderBase
{
	static TextPropertyProvider()
	{
		// The name is whatever TextCodec.ksr returns for this argument, computed once when the
		// type is initialised.
		TextPropertyProvider.propertyName = TextCodec.ksr("Фаза проекту 14");
		// GetFileTextValue uses the literal -994 instead of this field, so the two values must
		// stay equal.
		TextPropertyProvider.definitionMasterId = -994L;
	}

	public override string GetPropertyName()
	{
		return TextPropertyProvider.propertyName;
	}

	public override EntityId GetPropertyDefinitionId()
	{
		return (EntityId)TextPropertyProvider.definitionMasterId;
	}

	public override List<AssetType> GetRequiredAssetTypes()
	{
		return new List<AssetType>
		{
			AssetType.Drawing,
			AssetType.View
		};
	}

	public override int GetSortOrder()
	{
		// Sort order is 100 here, against 200 for the dropdown provider.
		return 100;
	}

	public override int GetMaxLength()
	{
		return 19;
	}

	public override PropertyTypeEnum GetPropertyType()
	{
		return PropertyTypeEnum.Text;
	}

	public override PluginWeb_Property CreateProperty()
	{
		return new PluginWeb_Property
		{
			PropertyName = this.GetPropertyName(),
			RequiredForAssetTypes = AssetTypeHelper.kkj(this.GetRequiredAssetTypes()),
			PropertyDefinitionMasterID = this.GetPropertyDefinitionId(),
			PropertyType = this.GetPropertyType(),
			TextValue = null,
			DropdownValue = null
		};
	}

	public static string GetFileTextValue(PluginWeb_File file)
	{
		// A null file, a missing property or a null TextValue each give null. Empty or whitespace
		// text is returned unchanged.
		PluginWeb_Property propertyIfExists = file?.GetPropertyIfExists((EntityId)(-994L));
		bool flag = propertyIfExists != null && propertyIfExists.TextValue != null;
		string result;
		if (flag)
		{
			result = propertyIfExists.TextValue;
		}
		else
		{
			result = null;
		}
		return result;
	}

	public override bool TryValidate(UploadContext context, PluginWeb_File file, out string errorMessage)
	{
		// Reports failure for every file with a fixed message, whatever value the file holds.
		errorMessage = "Отсутствует значение свойства \"Фаза проекта 14\".";
		return false;
	}

	public override bool IsFileExcluded(List<PluginWeb_Folder> folders, PluginWeb_File file)
	{
		// No file is excluded.
		return false;
	}

	public override bool HasAnyTextValue(UploadContext context)
	{
		// Returns true at the first file whose property has non-whitespace text. Files without the
		// property, or with blank text, are passed over, and an empty list gives false.
		foreach (PluginWeb_File file in context.gjq().dje_q8SLQA4PQ7VNEBX8F8K95DRGLR2_ejd)
		{
			PluginWeb_Property propertyIfExists = file.GetPropertyIfExists(this.GetPropertyDefinitionId());
			bool flag = propertyIfExists != null && !string.IsNullOrWhiteSpace(propertyIfExists.TextValue);
			if (flag)
			{
				return true;
			}
		}
		return false;
	}

	public override void ApplyDisciplineValues(UploadContext context, List<PluginWeb_File> files)
	{
		// When there is no discipline selection, the method returns without touching any file.
		PluginWeb_DisciplineSelection pluginWeb_DisciplineSelection = context.gjq().nrx.lgv();
		bool flag = pluginWeb_DisciplineSelection == null;
		if (!flag)
		{
			foreach (PluginWeb_File pluginWeb_File in files)
			{
				// Files without this property are skipped.
				PluginWeb_Property pluginWeb_Property = this.azt(pluginWeb_File);
				bool flag2 = pluginWeb_Property != null;
				if (flag2)
				{
					// In constant mode every file gets the same ConstantValueDiscipline, which
					// overwrites existing text even when the constant is null or blank.
					bool constantDiscipline = pluginWeb_DisciplineSelection.ConstantDiscipline;
					if (constantDiscipline)
					{
						pluginWeb_Property.TextValue = pluginWeb_DisciplineSelection.ConstantValueDiscipline;
					}
					else
					{
						// Otherwise a non-blank Discipline gives each file its own value from chx,
						// keyed by the file's Guid. A blank Discipline leaves existing text
						// unchanged.
						bool flag3 = !string.IsNullOrWhiteSpace(pluginWeb_DisciplineSelection.Discipline);
						if (flag3)
						{
							pluginWeb_Property.TextValue = context.gjs().chx(pluginWeb_File.Guid, pluginWeb_DisciplineSelection.Discipline);
						}
					}
				}
			}
		}
	}

	protected override bool TrySetTextValue(UploadContext context, PluginWeb_File file, PluginWeb_Property property, object value, ref string errorMessage)
	{
		bool flag = property == null;
		bool result;
		if (flag)
		{
			// file.Name is read only in this branch, when the property is missing.
			errorMessage = file.Name + " не содержит свойства \"Фаза проекта 14\".";
			result = false;
		}
		else
		{
			// Convert.ToString turns any value into text, so 14 becomes "14". A null value becomes
			// an empty string, not null.
			property.TextValue = Convert.ToString(value);
			result = true;
		}
		return result;
	}

	public override string GetDisplayValue(PluginWeb_File file)
	{
		return TextPropertyProvider.GetFileTextValue(file);
	}

	public override bool CanApplyToFiles(UploadContext context, List<PluginWeb_File> files)
	{
		return true;
	}

	private static readonly string propertyName;

	private static readonly long definitionMasterId;
}
