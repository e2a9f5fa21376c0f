/*
 * Manages a required text property for drawing assets that holds each drawing's title.
 * CreateProperty makes a blank property, ApplyFileProperties later copies the title of the
 * matching drawing into each file that already carries the property, and GetWriteValue reads that
 * text back. Explicit values go through TrySetPropertyValue, which first asks TryValidateFile;
 * that method returns false here, so every requested value is refused with a reimport reason.
 */
using System;
using System.Collections.Generic;
using Calbedex.Plugins.Core.RPC;
using Calbedex.Plugins.Core.Upload.RPC.Models;

sealed class DrawingPropertyProvider : PropertyDefinitionBase
{
    public override string GetDisplayName() => StringResolver.Resolve("Information type");

    public override EntityId GetPropertyDefinitionId() => (EntityId)(-992);

    public override List<AssetType> GetRequiredAssetTypes() => new List<AssetType>()
    {
        AssetType.Drawing
    };

    public override int GetSettingsCacheDurationInSeconds() => 100;

    public override int GetMinimumLength() => 15;

    public override bool IsRequired() => true;

    public override PropertyTypeEnum GetPropertyType() => PropertyTypeEnum.Text;

    public override string GetProgramLabel() => StringResolver.Resolve(StringTable.Get(-587866409), new object[] { CadProgramProvider.GetCurrent().ToString() });

    /// <summary>
    /// Leaves both values null; ApplyFileProperties fills TextValue afterwards for files that carry
    /// this property.
    /// </summary>
    public override PluginWeb_Property CreateProperty()
    {
        var fieldSettings = new PluginWeb_Property();
        fieldSettings.PropertyName = GetDisplayName();
        fieldSettings.RequiredForAssetTypes = AssetTypeConverter.ToRpcAssetTypes(GetRequiredAssetTypes());
        fieldSettings.PropertyDefinitionMasterID = GetPropertyDefinitionId();
        fieldSettings.PropertyType = GetPropertyType();
        
        fieldSettings.TextValue = null;
        fieldSettings.DropdownValue = null;

        return fieldSettings;
    }

    public override bool TryValidateFile(UploadContext context, PluginWeb_File file, out string reason)
    {
        reason = string.Empty;
        var isExported = false;
        return isExported;
    }

    public override bool IsFileEligible(List<PluginWeb_Folder> files, PluginWeb_File currentFile)
    {
        return false;
    }

    public override bool RequiresReimport(UploadContext context)
    {
        // A model with zero drawings needs no reimport; one or more drawings makes this true.
        var requiresReimport = context.TeklaModel().GetDrawings().Count > 0;
        return requiresReimport;
    }

    public override void ApplyFileProperties(UploadContext context, List<PluginWeb_File> files)
    {
        foreach (var file in files)
        {
            // Only files that already have this property are updated; the property is never added
            // here.
            var assetIdProperty = GetExistingProperty(file);
            if (assetIdProperty == null) continue;

            // The drawing is looked up by the file's native guid; a miss is logged, and TextValue
            // becomes null through the ?. instead of throwing.
            var drawing = context.TeklaModel().GetDrawing(file.NativeFileGuid);
            Logger.LogIfNull(drawing, StringTable.Get(-587866869) + file.NativeCadName);
            assetIdProperty.TextValue = drawing?.Title;
        }
    }

    protected override bool TrySetPropertyValue(UploadContext context, PluginWeb_File file, PluginWeb_Property property, object value, ref string requiresReImportReason)
    {
        // Because TryValidateFile returns false, this branch runs on every call and assigns (not
        // appends) the reimport reason.
        if (!TryValidateFile(context, file, out _))
        {
            requiresReImportReason = StringTable.Get(-587915629) + file.NativeCadName + StringTable.Get(-587866791);
            return false;
        }

        property.TextValue = Convert.ToString(value);
        return true;
    }

    public override string GetWriteValue(PluginWeb_File file)
    {
        var property = GetExistingProperty(file);
        // Files without the property write an empty string rather than null.
        return property != null ? property.TextValue : string.Empty;
    }

    public override bool IsUploadAllowed(UploadContext context, List<PluginWeb_File> files)
    {
        return true;
    }
}
