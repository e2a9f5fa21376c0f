/*
 * Defines a text-type plugin property that drawing and view assets must have. It reads and writes
 * the value of each asset's property whose id is the master id set in the static constructor.
 * ApplyDiscipline fills that property from the upload settings' discipline selection, using either
 * one constant value or a value the context's mapping handler resolves for each file. HasAnyValue
 * scans the upload state's files for any non-blank text. TryGetFileValue and TryGetFolderValue
 * always report no value, so values are set only through ApplyDiscipline or TrySetValue.
 */
using System.Linq;

using System;
using System.Collections.Generic;

using Calbedex.Plugins.Core.RPC;
using Calbedex.Plugins.Core.Upload.RPC.Models;

using Asset = Calbedex.Plugins.Core.Upload.RPC.Models.PluginWeb_File;
using Folder = Calbedex.Plugins.Core.Upload.RPC.Models.PluginWeb_Folder;


internal sealed class DisciplineProperty : PluginPropertyBase
{
    /// <summary>
    /// Sets the inherited master id before any member reads it, because GetMasterId and
    /// GetDisciplineText both build their EntityId from it.
    /// </summary>
    static DisciplineProperty()
    {
        MasterPropertyId = -994; //CustomPropertyId.Discipline;
    }

    public static string DefaultPropertyName() => FormatHelper.LocalizeFormat(Resources.GetString(2140982027), Resources.GetString(2140982064), Array.Empty<object>());

    public override string GetName() => DefaultPropertyName(); 

    public override EntityId GetMasterId() => (EntityId)(long)MasterPropertyId;

    public override List<AssetFileType> GetRequiredForAssetTypes() => new List<AssetFileType>() { AssetFileType.Drawing, AssetFileType.View };

    public override int GetSortOrder() => 100; 

    public override int GetDisplayOrder() => 19;

    public override bool IsVisible() => true; 

    public override PropertyTypeEnum GetPropertyType() => PropertyTypeEnum.Text; 

    public override string GetDescription() => FormatHelper.Localize(Resources.GetString(2140982055));

    public override PluginWeb_Property CreateProperty()
    {
        // The new property carries name, required asset types, master id and type, and both value
        // fields start null, so no discipline is preset.
        var empty = new PluginWeb_Property();
        empty.PropertyName = GetName();
        empty.RequiredForAssetTypes = AssetTypeConverter.ToAssetTypes(GetRequiredForAssetTypes());
        empty.PropertyDefinitionMasterID = GetMasterId();
        empty.PropertyType = GetPropertyType();
        empty.TextValue = null;
        empty.DropdownValue = null;

        return empty;
    }

    
    public static string GetDisciplineText(Asset file)
    {
        // The null-conditional call makes a null file give null instead of throwing.
        var property = file?.GetPropertyIfExists((EntityId)(long)MasterPropertyId);

        // A missing property and null text both give null, while empty text is returned unchanged.
        if (property != null && property.TextValue != null) return property.TextValue;

        return null;
    }

    public override bool TryGetFileValue(UploadContext context, Asset file, out string message)
    {
        message = string.Empty;

        return false;
    }

    public override bool TryGetFolderValue(List<Folder> folders, Asset file) => false;

    public override bool HasAnyValue(UploadContext context)
    {
        PluginWeb_Property property = null;

        // Returns true at the first file whose property has non-whitespace text. Files without the
        // property are skipped, and whitespace-only text counts as no value.
        foreach (var asset in context.GetUploadState().Files)
        {
            var disProp = asset.GetPropertyIfExists(GetMasterId());

            property = disProp; 

            if (property == null) continue;

            if (!string.IsNullOrWhiteSpace(property.TextValue))
            {
                return true;
            }
        }

        return false;
    }

    public override void ApplyDiscipline(UploadContext context, List<Asset> assets)
    {
        Asset file = null;
        var disSelection = context.GetUploadState().Settings.GetDisciplineSelection();

        // With no selection in the settings, no asset is changed.
        if (disSelection == null) return;

        foreach (var asset in assets)
        {
            file = asset;

            var disProp = FindProperty(file);

            if (disProp == null) continue;

            // Constant mode wins over mapping, so every asset that has the property gets the same
            // value even when Discipline is also set.
            if (disSelection.ConstantDiscipline)
            {
                disProp.TextValue = disSelection.ConstantValueDiscipline;
                continue; 
            }

            // Mapping mode resolves a value per file from its native GUID, and a blank mapping key
            // leaves the existing text untouched.
            if (!string.IsNullOrWhiteSpace(disSelection.Discipline))
                disProp.TextValue = context.GetMappingHandler().ResolveValue(file.NativeFileGuid, disSelection.Discipline); 
        }
    }

    protected override bool TrySetValue(UploadContext context, Asset file, PluginWeb_Property prop, object id, ref string message)
    {
        // A missing property yields a message built around the file's CAD name and a false result.
        if (prop is null)
        {
            message = string.Concat(Resources.GetString(2140933067), file.NativeCadName, Resources.GetString(2140982260)); 

            return false;
        }

        // Convert.ToString turns an id of 42 into "42" and a null id into an empty string.
        prop.TextValue = Convert.ToString(id);

        return true;
    }

    public override string GetValueText(Asset file) => GetDisciplineText(file);

    public override bool IsApplicable(UploadContext context, List<Asset> files) => true;
}
