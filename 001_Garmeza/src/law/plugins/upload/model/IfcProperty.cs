/*
 * Shows each IFC file's IFC configuration as a read-only, optional text property, with a fallback
 * resource string when the file has none. ProcessFiles copies the configuration into each file's
 * property row. ValidateFileProperty accepts any value as text as long as the row exists, and
 * GetFileValue reads the text back.
 */
using Calbedex.Plugins.Core.Upload.RPC.Models;
using System.Collections.Generic;
using System;

internal sealed class IfcProperty : FilePropertyHandler
{
    #region Implementation
    public override string GetDisplayName() => MessageCatalog.IfcConfigurationName.GetText();
    public override LongId GetPropertyDefinitionId() => ((LongId)(-998L));
    public override List<ViewKind> GetAssetTypes() => new List<ViewKind>
    {
        ViewKind.IFC,
    };
    public override int GetPriority() => 0;
    public override int ExpectedSmallestAmbit() => 0;
    public override bool SupportsEditing() => false;
    public override PropertyKind GetAssetKind() => PropertyKind.Text;

    public override string GetDescription() => MessageCatalog.IfcConfigurationDescription.GetText();

    public override PluginWeb_Property GetEmptyPropertyObject()
    {
        var pluginWebProp = new PluginWeb_Property();
        pluginWebProp.PropertyName = GetDisplayName();
        pluginWebProp.PropertyDefinitionMasterID = GetPropertyDefinitionId();
        pluginWebProp.PropertyType = GetAssetKind();
        pluginWebProp.TextValue = null;
        pluginWebProp.RequiredForAssetTypes = GetAssetTypes();
        pluginWebProp.DropdownValue = null;
        return pluginWebProp;
    }

    public override void ProcessFiles(UploadPluginBase editorPermissions, List<PluginWeb_File> fileList)
    {
        PluginWeb_File row = null;
        PluginWeb_Property wProp = null;
        // Files with no property row of this handler are skipped.
        foreach (var rowTemp in fileList)
        {
            row = rowTemp;
            wProp = FindPropertyFor(row);
            if (wProp == null)
            {
                continue;
            }
            // Null and empty configurations both get the fallback string, so the cell is never
            // left blank by this step.
            wProp.TextValue = !string.IsNullOrEmpty(row.IFCConfiguration) ? row.IFCConfiguration : ResourceStrings.LookupString(-337343963);
        }
    }
    public override bool CheckEditable(UploadPluginBase editorPermissions, PluginWeb_File row, out string debugMessage)
    {
        debugMessage = string.Empty;
        return false;
    }

    public override bool IsRequiredFor(List<PluginWeb_Folder> calbedex_folders, PluginWeb_File tekla_file)
    {
        return false;
    }

    public override bool IsRequired(UploadPluginBase editorPermissions)
    {
        return false;
    }

    protected override bool ValidateFileProperty(UploadPluginBase editorPermissions, PluginWeb_File tFile, PluginWeb_Property property, object val, ref string resultMessage)
    {
        // Any value is accepted as text, with null becoming an empty string; only a missing
        // property row fails.
        if (property != null)
        {
            var newValueString = Convert.ToString(val);
            property.TextValue = newValueString;
            return true;
        }
        else
        {
            // The failure message names the file by its native CAD name.
            resultMessage = ResourceStrings.LookupString(-337330567) + tFile.NativeCadName + ResourceStrings.LookupString(-337314927);
            return false;
        }
    }

    public override string GetFileValue(PluginWeb_File rowPluginWeb)
    {
        var pWprop = FindPropertyFor(rowPluginWeb);
        if (pWprop != null)
        {
            return pWprop.TextValue;
        }
        // Returns null when the file has no property row, where the other handlers here return an
        // empty string.
        return null;
    }

    public override bool CanProcess(UploadPluginBase editorPermissions, List<PluginWeb_File> bulkFiles)
    {
        return true; // nothing to bulk edit
    }
    #endregion

}
