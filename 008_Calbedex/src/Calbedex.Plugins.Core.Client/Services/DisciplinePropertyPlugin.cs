/*
 * Defines a text-valued property plugin for drawing and view assets, keyed by a fixed negative
 * definition id. CreatePropertyDefinition builds the definition from the other getters, and
 * GetDisciplineText and GetFileValue read the stored text back from a file. AssignValues fills
 * each file's property from a discipline selection obtained through the project context.
 * TryGetFileText and IsFolderRelevant always return false, and CanProcessFiles always returns
 * true.
 */
using System;
using System.Collections.Generic;
using Calbedex.Plugins.Core.Upload.RPC.Models;

internal sealed class DisciplinePropertyPlugin : PluginPropertyBase {
	/// <summary>
	/// The static reader GetDisciplineText and the instance getter both use this id, so they look
	/// up the same property.
	/// </summary>
	private static readonly int propertyDefinitionId = -994;

	public static string GetPropertyName() => StringResources.fxn(ResourceStrings.GetString(-905581938), ResourceStrings.GetString(-905581935), Array.Empty<object>());

	public override string GetPropertyNameValue() => GetPropertyName();

	public override EntityId GetPropertyDefinitionId() => (EntityId)(long)propertyDefinitionId;

	public override List<AssetType> GetRequiredAssetTypes() => new List<AssetType> { AssetType.Drawing, AssetType.View };

	public override int GetPriority() => 100;

	public override int GetOrderIndex() => 19;

	public override bool IsEnabled() => true;

	public override PropertyDataType GetPropertyKind() => PropertyDataType.Text;

	public override string GetDescription() => StringResources.fxm(ResourceStrings.GetString(-905581918));

	/// <summary>
	/// Both value fields start null, and AssignValues or TryBuildCadNameValue fill in the text
	/// later.
	/// </summary>
	public override PluginWeb_Property CreatePropertyDefinition() => new PluginWeb_Property {
		PropertyName = GetPropertyNameValue(),
		RequiredForAssetTypes = GetRequiredAssetTypes(),
		PropertyDefinitionMasterID = GetPropertyDefinitionId(),
		PropertyType = GetPropertyKind(),
		TextValue = null,
		DropdownValue = null,
	};

	public static string GetDisciplineText(PluginWeb_File file)
	{
		// A null file or a missing property gives null, so callers get null rather than an
		// exception.
		var property = file?.GetPropertyIfExists((EntityId)(long)propertyDefinitionId);
		if (property == null)
			return null;
		if (property.TextValue != null)
			return property.TextValue;
		return null;
	}
	public override bool TryGetFileText(ProjectContext parametersNative, PluginWeb_File file, out string resultMessage) {
		// Callers get false with an empty message, never null.
		resultMessage = string.Empty;
		return false;
	}

	public override bool IsFolderRelevant(List<PluginWeb_Folder> folders, PluginWeb_File file) => false;

	public override bool HasAnyPropertyValue(ProjectContext parameters) {
		PluginWeb_Property mainProperty = null;
		// Files without the property are skipped, and the first non-blank text returns true. An
		// empty collection gives false.
		foreach (var file in parameters.ljq().dje_qCECNT7RNENGL4WCRUM2PUEZT3S_ejd) {
			PluginWeb_Property property = file.GetPropertyIfExists(GetPropertyDefinitionId());
			mainProperty = property;
			if (mainProperty == null)
				continue;
			if (!String.IsNullOrWhiteSpace(mainProperty.TextValue))
				return true;
		}
		return false;
	}

	public override void AssignValues(ProjectContext parameters, List<PluginWeb_File> nativesAssets) {
		PluginWeb_File mainFile = null;
		PluginWeb_DisciplineSelection disciplineSelection = parameters.ljq().shp.jwh();
		// With no selection, no file is changed.
		if (disciplineSelection == null)
			return;
		foreach (var file in nativesAssets) {
			mainFile = file;
			PluginWeb_Property property = fqr(mainFile);
			if (property == null)
				continue;
			// Constant mode writes the same value to every file that has the property, even a
			// blank one. Otherwise a blank Discipline leaves the existing text unchanged.
			if (disciplineSelection.ConstantDiscipline) {
				property.TextValue = disciplineSelection.ConstantValueDiscipline;
				continue;
			}
			if (!String.IsNullOrWhiteSpace(disciplineSelection.Discipline))
				property.TextValue = parameters.ljs().efh(mainFile.NativeFileGuid, disciplineSelection.Discipline);
		}
	}

	protected override bool TryBuildCadNameValue(ProjectContext parametersNative, PluginWeb_File file, PluginWeb_Property property, object value, ref string resultMessage) {
		if (property == null) {
			resultMessage = "Model object not found for '" + file.NativeCadName + "'";
			return false;
		}
		// Convert.ToString on an object turns 42 into "42" and null into an empty string.
		property.TextValue = Convert.ToString(value);
		return true;
	}

	public override string GetFileValue(PluginWeb_File file) => GetDisciplineText(file);

	public override bool CanProcessFiles(ProjectContext parameters, List<PluginWeb_File> nativesAssets) {
		return true;
	}
}
