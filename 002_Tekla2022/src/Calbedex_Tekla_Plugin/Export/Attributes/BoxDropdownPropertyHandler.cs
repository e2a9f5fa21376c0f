/*
 * Exposes a project-level status dropdown as an editable list property on model, IFC, drawing and
 * view files. The constructor copies the project's entry properties into a choice list.
 * GetEmptyPropertyObject hands that list to each new property, and ProcessFiles then preselects
 * the entry whose key matches each file's Box status id. ValidateFileProperty accepts an incoming
 * value only when it equals an existing entry key. The static getters read the chosen key or label
 * back from a file through the fixed definition id.
 */
using Calbedex.Plugins.Core.Client.Build.Models.PririLor;
using Calbedex.Plugins.Core.Client.Shared.Models;
using Calbedex.Plugins.Core.Upload.RPC.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

internal sealed class BoxDropdownPropertyHandler : FilePropertyHandler
{
    /// <summary>
    /// Fixed definition id, used when building the property and when GetStatusKey,
    /// GetStatusDisplayValue and FindPropertyFor look it up on a file.
    /// </summary>
    private static readonly LongId propertyDefinitionId = (LongId)(-988L);

    private readonly string propertyName;

    private readonly List<BoxPropertyDropdownEntry> entries;

    public BoxDropdownPropertyHandler(IProjectEntry projectInfo)
    {
        propertyName = CommandFactory.Msg149.Localize();
        List<KeyValueStringString> properties = projectInfo.GetEntryProperties();
        // Key also serves as Id, so entries are matched by key throughout; a project property "A"
        // with value "Approved" becomes Key and Id "A" with DisplayValue "Approved".
        entries = properties.Select((KeyValueStringString x) => new BoxPropertyDropdownEntry
        {
            Key = x.Key,
            DisplayValue = x.Value,
            Id = x.Key,
        }).ToList();
    }

    public override string GetDisplayName()
    {
        return propertyName;
    }

    public override LongId GetPropertyDefinitionId()
    {
        return propertyDefinitionId;
    }

    public override PropertyKind GetAssetKind()
    {
        return PropertyKind.List;
    }

    public override List<ViewKind> GetAssetTypes()
    {
        return new List<ViewKind>() { ViewKind.Model, ViewKind.IFC, ViewKind.Drawing, ViewKind.View };
    }

    public override int GetPriority()
    {
        return 200;
    }

    public override int ExpectedSmallestAmbit()
    {
        return 5;
    }

    public override bool SupportsEditing()
    {
        return true;
    }

    public static string GetStatusKey(PluginWeb_File pluginWeb_File)
    {
        // Every step is null-conditional, so a null file, a missing property, no dropdown or no
        // selection all yield null instead of throwing.
        return pluginWeb_File?.GetPropertyIfExists(propertyDefinitionId)?.DropdownValue?.SelectedEntry?.Key;
    }

    public static string GetStatusDisplayValue(PluginWeb_File pluginWeb_File)
    {
        return pluginWeb_File?.GetPropertyIfExists(propertyDefinitionId)?.DropdownValue?.SelectedEntry?.DisplayValue;
    }

    public override void ProcessFiles(UploadPluginBase attributeContext, List<PluginWeb_File> pluginWeb_Files)
    {
        //copy status to part tags
        foreach (PluginWeb_File item in pluginWeb_Files)
        {
            var @do = FindPropertyFor(item);
            if (@do == null) { continue; }

            // Files without Box data or without a selected status keep whatever the property
            // already holds.
            if (item.BoxData?.SelectedStatusId == null)
            {
                continue;
            }

            // The status id is compared as text, so id 7 selects the entry keyed "7". A null
            // StatusDropdown short-circuits the whole chain to null, and the file is then left
            // unchanged.
            BoxPropertyDropdownEntry boxPropertyDropdownEntry = item.BoxData.StatusDropdown?.Entries.Find((BoxPropertyDropdownEntry x) => x.Key == item.BoxData.SelectedStatusId.ToString());
            if (boxPropertyDropdownEntry != null)
            {
                // Entry, key and text are written together so the dropdown and its plain-text
                // value stay in step; ValidateFileProperty writes the same three fields.
                @do.DropdownValue.SelectedEntry = boxPropertyDropdownEntry;
                @do.DropdownValue.SelectedKey = boxPropertyDropdownEntry.Key;
                @do.TextValue = boxPropertyDropdownEntry.DisplayValue;
            }
        }
    }

    public override PluginWeb_Property GetEmptyPropertyObject()
    {
        BoxPropertyDropdown boxPropertyDropdown = new BoxPropertyDropdown();
        // The constructor's list instance itself is assigned, so every property created here
        // shares one set of entries.
        boxPropertyDropdown.Entries = entries;

        return new PluginWeb_Property
        {
            PropertyName = GetDisplayName(),
            RequiredForAssetTypes = GetAssetTypes(),
            PropertyDefinitionMasterID = GetPropertyDefinitionId(),
            PropertyType = GetAssetKind(),
            DropdownValue = boxPropertyDropdown,
            TextValue = null,
        };
    }

    public override bool CheckEditable(UploadPluginBase attributeContext, PluginWeb_File pluginWeb_File, out string exceptionMessage)
    {
        exceptionMessage = string.Empty; return true;
    }

    public override bool IsRequiredFor(List<PluginWeb_Folder> foldersToBuildSet, PluginWeb_File pluginWeb_File)
    {
        return true;
    }

    public override string GetFileValue(PluginWeb_File pluginWeb_File)
    {
        return GetStatusDisplayValue(pluginWeb_File);
    }

    public override bool IsRequired(UploadPluginBase attributeContext)
    {
        // Whether the property is required as a whole depends only on folder selection being
        // enabled, while IsRequiredFor answers true for each file.
        return PluginProvider.IsFolderSelectionEnabled();
    }

    protected override bool ValidateFileProperty(UploadPluginBase attributeContext, PluginWeb_File pluginWeb_File, PluginWeb_Property property, object value, ref string exceptionMessage)
    {
        if (property == null)
        {
            exceptionMessage = StringPool.GetString(744371692);
            return false;
        }

        // The incoming value is converted to text and must equal an entry key exactly, with an
        // ordinal, case-sensitive comparison; display labels do not match.
        string @do = Convert.ToString(value);
        BoxPropertyDropdownEntry boxPropertyDropdownEntry = property.DropdownValue.Entries.Find((BoxPropertyDropdownEntry x) => x.Key == @do);
        if (boxPropertyDropdownEntry == null)
        {
            // The message is formatted with the raw value that failed to match any key.
            exceptionMessage = string.Format(StringPool.GetString(744370699), value);
            return false;
        }

        property.DropdownValue.SelectedEntry = boxPropertyDropdownEntry;
        property.DropdownValue.SelectedKey = boxPropertyDropdownEntry.Key;
        property.TextValue = boxPropertyDropdownEntry.DisplayValue;
        return true;
    }

    public override bool CanProcess(UploadPluginBase attributeContext, List<PluginWeb_File> pluginWeb_Files)
    {
        return true;
    }
}
