/*
 * Defines an upload property that holds a file's version. Its fixed metadata getters feed
 * CreatePropertyDefinition, which builds the web property. SetVersionProperties copies each file's
 * BoxData.Version into that property's TextValue, and GetPropertyValue reads it back. Whether the
 * property is offered depends on a feature flag.
 */
using System;
using System.Collections.Generic;
using Calbedex.Plugins.Core.RPC;
using Calbedex.Plugins.Core.Upload.RPC.Models;

internal sealed class VersionPropertyPlugin : PropertyDefinitionBase
{
	public override string GetPropertyName()
	{
		return StringResolver.Resolve(StringTable.Get(-587894337));
	}

	public override EntityId GetPropertyDefinitionMasterId()
	{
		return -990L;
	}

	public override List<AssetType> GetRequiredAssetTypes()
	{
		return new List<AssetType> { AssetType.Model, AssetType.IFC, AssetType.Drawing, AssetType.View };
	}

	public override int GetSortOrder()
	{
		return 75;
	}

	public override int GetFormatVersion()
	{
		return 2;
	}

	public override bool IsEnabled()
	{
		return true;
	}

	public override PropertyTypeEnum GetPropertyType()
	{
		return PropertyTypeEnum.Integer;
	}

	public override PluginWeb_Property CreatePropertyDefinition()
	{
		// TextValue starts null and is filled for each file later by SetVersionProperties.
		return new PluginWeb_Property
		{
			PropertyName = GetPropertyName(),
			RequiredForAssetTypes = AssetTypeConverter.Convert(GetRequiredAssetTypes()),
			PropertyDefinitionMasterID = GetPropertyDefinitionMasterId(),
			PropertyType = GetPropertyType(),
			TextValue = null,
			DropdownValue = null
		};
	}

	public override bool IsAvailable(UploadContext context)
	{
		return FeatureFlags.IsVersionPropertyEnabled();
	}

	public override bool TryGetFileLabel(UploadContext context, PluginWeb_File file, out string label)
	{
		// An out parameter must be assigned even when false is returned to report that no label
		// exists.
		label = string.Empty;
		return false;
	}

	public override bool IsFileInFolders(List<PluginWeb_Folder> folders, PluginWeb_File file)
	{
		return false;
	}

	public override void SetVersionProperties(UploadContext context, List<PluginWeb_File> files)
	{
		foreach (PluginWeb_File file in files)
		{
			PluginWeb_Property property = FindProperty(file);
			if (property == null) continue;
			// If reading the version throws, the error is logged with the file name and the loop
			// moves on to the next file.
			try { property.TextValue = file.BoxData.Version; }
			catch (Exception e) { Logger.LogError(StringTable.Get(-587867108) + file.FileName, e); }
		}
	}

	protected override bool ValidateNativeCadFile(UploadContext context, PluginWeb_File file, PluginWeb_Property property, object model, ref string result)
	{
		// The class is sealed and TryGetFileLabel always returns false, so this branch always runs
		// and validation always fails with a message naming the native CAD file.
		if (!TryGetFileLabel(context, file, out string label))
		{
			result = StringTable.Get(-587915629) + file.NativeCadName + StringTable.Get(-587867049);
			return false;
		}
		return true;
	}

	public override string GetPropertyValue(PluginWeb_File file)
	{
		PluginWeb_Property property = FindProperty(file);
		if (property != null) return property.TextValue;
		// When the property is missing, the file GUID is logged and null is returned.
		Logger.LogError(StringTable.Get(-587866645) + file.NativeFileGuid + StringTable.Get(-587867001), null);
		return null;
	}

	public override bool CanProcessFiles(UploadContext context, List<PluginWeb_File> files)
	{
		return true;
	}
}
