/*
 * Supplies the sub-discipline text property, definition id -993, for drawings and views during an
 * upload. ProcessFiles fills each file's property from the upload's export discipline selection,
 * using either a constant or a value the gateway looks up by native file GUID. The property counts
 * as required only when some file already holds a non-blank value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calbedex.Plugins.Core.Upload;
using Calbedex.Plugins.Core.Upload.RPC.Models;

internal sealed class DisciplinePropertyProvider : FilePropertyHandler
{
	internal static readonly int PropertyId = -993;

	public static string GetPropertyName()
	{
		return MessageCatalog.SubDisciplineName.GetText();
	}

	public override string GetDisplayName()
	{
		return GetPropertyName();
	}

	public override LongId GetPropertyDefinitionId()
	{
		return (LongId)PropertyId;
	}

	public override List<ViewKind> GetAssetTypes()
	{
		return new List<ViewKind>
		{
			ViewKind.Drawing,
			ViewKind.View
		};
	}

	public override int GetPriority()
	{
		return 100;
	}

	public override int ExpectedSmallestAmbit()
	{
		return 20;
	}

	public override bool SupportsEditing()
	{
		return true;
	}

	public override PropertyKind GetAssetKind()
	{
		return PropertyKind.Text;
	}

	public override string GetDescription()
	{
		return MessageCatalog.SubDisciplineDescription.GetText();
	}

	/// <summary>
	/// Returns a template carrying this handler's name, asset types, id and type, with text and
	/// dropdown values left null.
	/// </summary>
	public override PluginWeb_Property GetEmptyPropertyObject()
	{
		PluginWeb_Property val = new PluginWeb_Property();
		val.PropertyName = GetDisplayName();
		val.RequiredForAssetTypes = GetAssetTypes();
		val.PropertyDefinitionMasterID = GetPropertyDefinitionId();
		val.PropertyType = GetAssetKind();
		val.TextValue = null;
		val.DropdownValue = null;
		return val;
	}

	/// <summary>
	/// Reads the value by the same id without a handler instance; a null file or a missing property
	/// gives null.
	/// </summary>
	public static string GetPropertyTextValue(PluginWeb_File file)
	{
		PluginWeb_Property property = ((file != null) ? file.GetPropertyIfExists((LongId)(-993L)) : null);
		if (property == null)
		{
			return null;
		}
		return property.TextValue;
	}

	/// <summary>
	/// Reports the property as not editable for any file, with an empty message.
	/// </summary>
	public override bool CheckEditable(UploadPluginBase plugin, PluginWeb_File file, out string errorMessage)
	{
		errorMessage = string.Empty;
		return false;
	}

	public override bool IsRequiredFor(List<PluginWeb_Folder> processedFolders, PluginWeb_File processedFile)
	{
		return false;
	}

	/// <summary>
	/// Returns true at the first file in the upload state whose property holds non-whitespace text;
	/// files without the property are skipped.
	/// </summary>
	public override bool IsRequired(UploadPluginBase plugin)
	{
		foreach (PluginWeb_File item in plugin.GetUploadState2().Files)
		{
			PluginWeb_Property val = item.GetPropertyIfExists(GetPropertyDefinitionId());
			if (val == null)
			{
				continue;
			}
			if (!string.IsNullOrWhiteSpace(val.TextValue))
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Does nothing without a selection. A constant sub-discipline overwrites the value even when
	/// the constant is blank; otherwise a non-blank SubDiscipline is resolved per file, and a blank
	/// one leaves values untouched.
	/// </summary>
	public override void ProcessFiles(UploadPluginBase plugin, List<PluginWeb_File> processedFiles)
	{
		PluginWeb_DisciplineSelection selection = plugin.GetUploadState2().UploadSettings.GetExportDiscipline();
		if (selection == null)
		{
			return;
		}
		foreach (PluginWeb_File processedFile in processedFiles)
		{
			PluginWeb_Property val = FindPropertyFor(processedFile);
			if (val == null)
			{
				continue;
			}
			if (selection.ConstantSubDiscipline)
			{
				val.TextValue = selection.ConstantValueSubDiscipline;
			}
			else if (!string.IsNullOrWhiteSpace(selection.SubDiscipline))
			{
				val.TextValue = plugin.GetUploadSession().GetGateway().GetValue(selection.SubDiscipline, processedFile.NativeFileGuid);
			}
		}
	}

	/// <summary>
	/// A missing property fails with a message built from two resource strings around the file's
	/// CAD name. Any other value is stored in string form, so a null value becomes an empty string.
	/// </summary>
	protected override bool ValidateFileProperty(UploadPluginBase plugin, PluginWeb_File file, PluginWeb_Property property, object value, ref string errorMessage)
	{
		if (property == null)
		{
			errorMessage = string.Concat(ResourceStrings.LookupString(-337330567), file.NativeCadName, ResourceStrings.LookupString(-337315803));
			return false;
		}
		property.TextValue = Convert.ToString(value);
		return true;
	}

	public override string GetFileValue(PluginWeb_File file)
	{
		PluginWeb_Property existingProperty = FindPropertyFor(file);
		if (existingProperty != null)
		{
			return existingProperty.TextValue;
		}
		return null;
	}

	public override bool CanProcess(UploadPluginBase plugin, List<PluginWeb_File> processedFiles)
	{
		return true;
	}
}
