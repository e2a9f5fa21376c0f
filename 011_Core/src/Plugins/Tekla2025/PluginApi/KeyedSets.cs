/*
 * Three PropertyList subclasses each define one text property for upload files, identified by a
 * negative definition id and given fixed asset categories, a max length and a priority. Each
 * builds an empty property template through CreateProperty, then reads or writes the TextValue of
 * the matching property on a file, found through getFileProperties or GetPropertyIfExists. The
 * file-name property fills values in ApplyFileNames from per-file presets keyed by NativeFileGuid,
 * falls back to the current file name, and rewrites file.FileName with a suitable extension. The
 * drawing text property takes its values from the discipline selection in ApplySubDiscipline, and
 * the model list property fills its lookup items once from the context's lookup provider. In all
 * three classes TryGetValue and IsFileAllowed return false.
 */
using Calbedex.Plugins.Core.Client.Shared.Models;
using Calbedex.Plugins.Core.Upload.RPC.Models;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

/// <summary>
/// Text property that applies to Drawing and View files, with a maximum length of 100 and priority
/// 20.
/// </summary>
internal sealed class DrawingTextPlugin : PropertyList
{
	/// <summary>
	/// GetTextValue uses the literal -993L instead of this field, so the two values must be kept
	/// equal.
	/// </summary>
	private static readonly int definitionId = -993;

	public static string GetDisplayName()
	{
		return Localizer.Translate(StringResolver.GetString(364075250));
	}

	public override string GetPropertyName()
	{
		return GetDisplayName();
	}

	public override EntityId GetPropertyDefinitionId()
	{
		return (EntityId)(long)definitionId;
	}

	public override List<AssetCategory> GetRequiredAssetCategories()
	{
		return new List<AssetCategory>
		{
			AssetCategory.Drawing,
			AssetCategory.View
		};
	}

	public override int GetMaxLength()
	{
		return 100;
	}

	public override int GetPriority()
	{
		return 20;
	}

	public override bool IsEnabled()
	{
		return true;
	}

	public override PropertyKind GetPropertyKind()
	{
		return PropertyKind.Text;
	}

	public override string GetVendorPluginName()
	{
		return Localizer.Translate(StringResolver.GetString(364076936));
	}

	public override PluginWeb_Property CreateProperty()
	{
		return new PluginWeb_Property
		{
			PropertyName = GetPropertyName(),
			RequiredForAssetTypes = GetRequiredAssetCategories(),
			PropertyDefinitionMasterID = GetPropertyDefinitionId(),
			PropertyType = GetPropertyKind(),
			TextValue = null,
			DropdownValue = null
		};
	}

	/// <summary>
	/// Yields null when the file is null, when it lacks this property, or when the property has no
	/// text.
	/// </summary>
	public static string GetTextValue(PluginWeb_File file)
	{
		PluginWeb_Property val = ((file != null) ? file.GetPropertyIfExists((EntityId)(-993L)) : null);
		return (val != null) ? val.TextValue : null;
	}

	public override bool TryGetValue(UploadContext context, PluginWeb_File file, out string errorMessage)
	{
		errorMessage = string.Empty;
		return false;
	}

	public override bool IsFileAllowed(List<PluginWeb_Folder> folderList, PluginWeb_File file)
	{
		return false;
	}

	/// <summary>
	/// Returns true as soon as any upload file carries a value that is not blank. It returns false
	/// when there are no files or when every value is null or whitespace.
	/// </summary>
	public override bool HasValues(UploadContext context)
	{
		PluginWeb_Property val = null;
		foreach (PluginWeb_File file in context.GetUploadInfo().Files)
		{
			PluginWeb_Property propertyIfExists = file.GetPropertyIfExists(GetPropertyDefinitionId());
			val = propertyIfExists;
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
	/// Does nothing without a discipline selection, and skips files that lack this property. A
	/// constant sub-discipline takes precedence over the template. When the constant flag is off
	/// and the template is blank, the existing value is left unchanged.
	/// </summary>
	public override void ApplySubDiscipline(UploadContext context, List<PluginWeb_File> files)
	{
		PluginWeb_DisciplineSelection selection = context.GetUploadInfo().Settings.GetDisciplineSelection();
		if (selection == null)
		{
			return;
		}
		foreach (PluginWeb_File file in files)
		{
			PluginWeb_Property properties = getFileProperties(file);
			if (properties == null)
			{
				continue;
			}
			if (selection.ConstantSubDiscipline)
			{
				properties.TextValue = selection.ConstantValueSubDiscipline;
			}
			else if (!string.IsNullOrWhiteSpace(selection.SubDiscipline))
			{
				// The template is resolved separately for each file, keyed by its NativeFileGuid.
				properties.TextValue = context.GetTemplateResolver().Resolve(file.NativeFileGuid, selection.SubDiscipline);
			}
		}
	}

	/// <summary>
	/// A missing property produces an error naming the file's NativeCadName and returns false. A
	/// null value becomes an empty string through Convert.ToString.
	/// </summary>
	protected override bool ApplyValue(UploadContext context, PluginWeb_File file, PluginWeb_Property property, object value, ref string errorMessage)
	{
		if (property == null)
		{
			errorMessage = StringResolver.GetString(364060417) + file.NativeCadName + StringResolver.GetString(364076615);
			return false;
		}
		property.TextValue = Convert.ToString(value);
		return true;
	}

	public override string GetFileValue(PluginWeb_File ifcFile)
	{
		PluginWeb_Property fileProperties = getFileProperties(ifcFile);
		return (fileProperties != null) ? fileProperties.TextValue : null;
	}

	public override bool IsSupported(UploadContext context, List<PluginWeb_File> files)
	{
		return true;
	}
}
/// <summary>
/// Property holding the upload file name, id -991. It has priority 1 and applies to Model, IFC,
/// Drawing and View files.
/// </summary>
internal sealed class ModelFileNamePlugin : PropertyList
{
	public override string GetPropertyName()
	{
		return Localizer.Translate(StringResolver.GetString(364062462));
	}

	public override EntityId GetPropertyDefinitionId()
	{
		return (EntityId)(-991L);
	}

	public override List<AssetCategory> GetRequiredAssetCategories()
	{
		return new List<AssetCategory>
		{
			AssetCategory.Model,
			AssetCategory.IFC,
			AssetCategory.Drawing,
			AssetCategory.View
		};
	}

	public override int GetMaxLength()
	{
		return 225;
	}

	public override int GetPriority()
	{
		return 1;
	}

	public override bool IsEnabled()
	{
		return true;
	}

	public override PropertyKind GetPropertyKind()
	{
		return PropertyKind.Text;
	}

	public override string GetVendorPluginName()
	{
		// The localized vendor name is formatted with the current CAD program's name.
		return Localizer.Translate(StringResolver.GetString(364076688), new object[] { VersionValidator.GetCadProgram().ToString() });
	}

	public override PluginWeb_Property CreateProperty()
	{
		return new PluginWeb_Property
		{
			PropertyName = GetPropertyName(),
			RequiredForAssetTypes = GetRequiredAssetCategories(),
			PropertyDefinitionMasterID = GetPropertyDefinitionId(),
			PropertyType = GetPropertyKind(),
			TextValue = null,
			DropdownValue = null
		};
	}

	public override bool HasValues(UploadContext context)
	{
		return true;
	}

	public override bool TryGetValue(UploadContext context, PluginWeb_File file, out string errorMessage)
	{
		errorMessage = string.Empty;
		return false;
	}

	public override bool IsFileAllowed(List<PluginWeb_Folder> folderList, PluginWeb_File file)
	{
		return false;
	}

	/// <summary>
	/// Presets are fetched once for the whole batch. Example: a model file with NativeCadName
	/// "Plant.db1" and preset "Beam_A" gets TextValue "Beam_A" and FileName "Beam_A.db1".
	/// </summary>
	public override void ApplyFileNames(UploadContext context, List<PluginWeb_File> files)
	{
		List<KeyValueStringString> uploadData = ProjectSettings.GetProductUploadValues(context, GetPropertyDefinitionId(), files);
		using (List<PluginWeb_File>.Enumerator enumerator = files.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				PluginWeb_File file = enumerator.Current;
				string additionalText = null;
				PluginWeb_Property fileProperties = getFileProperties(file);
				if (fileProperties == null)
				{
					continue;
				}
				try
				{
					// Find returns null when no preset matches. A preset is used only if both its
					// Key and its Value are non-empty; otherwise the current file name is used.
					KeyValueStringString specifiedKeyValue = uploadData.Find((KeyValueStringString preset) => preset.Key == file.NativeFileGuid);
					if (!string.IsNullOrEmpty(specifiedKeyValue?.Key) && !string.IsNullOrEmpty(specifiedKeyValue?.Value))
					{
						fileProperties.TextValue = specifiedKeyValue.Value;
						file.FileName = modifyProductFileName(specifiedKeyValue.Value, file);
					}
					else
					{
						// In the fallback path the folder and extension are stripped for the
						// property text, while file.FileName itself is left unchanged.
						additionalText = _modifyFileName(file.FileName);
						fileProperties.TextValue = additionalText;
					}
				}
				catch (Exception exception)
				{
					// A failure is logged and the loop moves on to the next step, so
					// AdditionalText is still set for this file.
					Logger.LogException(StringResolver.GetString(364075330) + file.FileName, exception);
				}
				// When a preset was applied, additionalText is still null, so the comparison uses
				// the rewritten FileName. Example: "Beam_A.db1" against "Plant.db1" gives
				// AdditionalText "Plant".
				fileProperties.AdditionalText = getAdditionalText(additionalText ?? file.FileName, file.NativeCadName);
			}
		}
	}

	/// <summary>
	/// Returns the native file's base name only when it differs from the modified name, and an
	/// empty string otherwise. Example: "Plant" against "Plant.db1" gives an empty string.
	/// </summary>
	private static string getAdditionalText(string modifiedFileName, string cadName)
	{
		string text = PathUtils.GetFileName(cadName);
		if (PathUtils.GetFileNameWithoutExtension(modifiedFileName) != PathUtils.GetFileNameWithoutExtension(text))
		{
			return PathUtils.GetFileNameWithoutExtension(text);
		}
		return string.Empty;
	}

	/// <summary>
	/// The property argument is ignored and the file's own property is looked up, so the method
	/// returns false only when that lookup fails. An empty value resets the name to the native CAD
	/// name's base and clears AdditionalText. A non-empty value is stripped of folder and extension
	/// before it is stored.
	/// </summary>
	protected override bool ApplyValue(UploadContext context, PluginWeb_File file, PluginWeb_Property property, object value, ref string errorMessage)
	{
		string text = null;
		string text2 = Convert.ToString(value);
		PluginWeb_Property fileProperties = getFileProperties(file);
		if (fileProperties == null)
		{
			return false;
		}
		bool flag = !string.IsNullOrEmpty(text2);
		string text3 = (flag ? _modifyFileName(text2) : _modifyFileName(file.NativeCadName));
		text = text3;
		string text4 = (flag ? getAdditionalText(text, file.NativeCadName) : string.Empty);
		string additionalText = text4;
		file.FileName = modifyProductFileName(text, file);
		fileProperties.TextValue = text;
		fileProperties.AdditionalText = additionalText;
		return true;
	}

	/// <summary>
	/// Model files get the native file's extension after their own extension is removed. Example:
	/// "Beam_A.ifc" for "Plant.db1" becomes "Beam_A.db1". Other files get a fixed suffix appended
	/// unless they already end with it, and a null name is returned as is.
	/// </summary>
	private static string modifyProductFileName(string fileName, PluginWeb_File file)
	{
		if (file.IsModel())
		{
			string extension = Path.GetExtension(file.NativeCadName);
			fileName = PathUtils.GetFileNameWithoutExtension(fileName);
			if (fileName != null && !fileName.EndsWith(extension))
			{
				fileName += extension;
			}
		}
		else if (fileName != null && !fileName.EndsWith(StringResolver.GetString(364060633)))
		{
			fileName += StringResolver.GetString(364060633);
		}
		return fileName;
	}

	/// <summary>
	/// Restores the text to the native CAD file's base name and clears the extra text. A null
	/// properties argument is ignored.
	/// </summary>
	public override void ResetFileName(PluginWeb_File file, PluginWeb_Property properties)
	{
		if (properties != null)
		{
			properties.TextValue = _modifyFileName(file.NativeCadName);
			properties.AdditionalText = string.Empty;
		}
	}

	public override string GetFileValue(PluginWeb_File ifcFile)
	{
		PluginWeb_Property fileProperties = getFileProperties(ifcFile);
		if (fileProperties != null)
		{
			return fileProperties.TextValue;
		}
		// A missing property is logged through LogException with no exception object, and null is
		// returned.
		Logger.LogException(StringResolver.GetString(364075324) + ifcFile.NativeFileGuid + StringResolver.GetString(364075277), null);
		return null;
	}

	public override bool IsSupported(UploadContext context, List<PluginWeb_File> files)
	{
		return true;
	}

	/// <summary>
	/// Strips the directory first and then the extension. For example, "C:\m\Plant.db1" becomes
	/// "Plant".
	/// </summary>
	private string _modifyFileName(string fileName)
	{
		return PathUtils.GetFileNameWithoutExtension(PathUtils.GetFileName(fileName));
	}
}
/// <summary>
/// Text property for Model files only, id -986, with a maximum length of 200 and priority 3. It
/// also carries a cached list of lookup items.
/// </summary>
internal sealed class ModelListPlugin : PropertyList
{
	/// <summary>
	/// Stays null until SetItems or ApplyItems assigns it.
	/// </summary>
	private List<LookupItem> items;

	public override string GetPropertyName()
	{
		return Localizer.Translate(StringResolver.GetString(364076844));
	}

	public override EntityId GetPropertyDefinitionId()
	{
		return (EntityId)(-986L);
	}

	public override List<AssetCategory> GetRequiredAssetCategories()
	{
		return new List<AssetCategory>
		{
			AssetCategory.Model
		};
	}

	public override int GetMaxLength()
	{
		return 200;
	}

	public override int GetPriority()
	{
		return 3;
	}

	public override bool IsEnabled()
	{
		return true;
	}

	public override PropertyKind GetPropertyKind()
	{
		return PropertyKind.Text;
	}

	public List<LookupItem> GetItems()
	{
		return items;
	}

	public void SetItems(List<LookupItem> value)
	{
		items = value;
	}

	public override string GetVendorPluginName()
	{
		return Localizer.Translate(StringResolver.GetString(364076806));
	}

	public override PluginWeb_Property CreateProperty()
	{
		return new PluginWeb_Property
		{
			PropertyName = GetPropertyName(),
			RequiredForAssetTypes = GetRequiredAssetCategories(),
			PropertyDefinitionMasterID = GetPropertyDefinitionId(),
			PropertyType = GetPropertyKind(),
			TextValue = null,
			DropdownValue = null,
			AdditionalText = null
		};
	}

	public override bool TryGetValue(UploadContext context, PluginWeb_File file, out string errorMessage)
	{
		errorMessage = string.Empty;
		return false;
	}

	public override bool IsFileAllowed(List<PluginWeb_Folder> folderList, PluginWeb_File file)
	{
		return false;
	}

	public override bool HasValues(UploadContext context)
	{
		return true;
	}

	/// <summary>
	/// Loads items from the context's lookup provider only when the list is null or empty. Once
	/// filled, later calls keep the existing list.
	/// </summary>
	public override void ApplyItems(UploadContext context, List<PluginWeb_File> files)
	{
		if (CollectionUtils.IsNullOrEmpty(GetItems()))
		{
			List<LookupValue> specific = context.GetLookupProvider().GetLookupValues();
			SetItems(specific.Select((LookupValue ddValue) => new LookupItem(ddValue)).ToList());
		}
	}

	/// <summary>
	/// Stores the value converted to a string and always returns true.
	/// </summary>
	protected override bool ApplyValue(UploadContext context, PluginWeb_File file, PluginWeb_Property property, object value, ref string errorMessage)
	{
		property.TextValue = Convert.ToString(value);
		return true;
	}

	/// <summary>
	/// Unlike the other two classes, this one returns an empty string rather than null when the
	/// file lacks the property.
	/// </summary>
	public override string GetFileValue(PluginWeb_File ifcFile)
	{
		PluginWeb_Property fileProperties = getFileProperties(ifcFile);
		if (fileProperties != null)
		{
			return fileProperties.TextValue;
		}
		return string.Empty;
	}

	public override bool IsSupported(UploadContext context, List<PluginWeb_File> files)
	{
		return true;
	}
}
