using Calbedex.Plugins.Core.Client.Build.Models.PririLor;
using Calbedex.Plugins.Core.Client.Shared.Models;
using Calbedex.Plugins.Core.Upload.RPC.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

internal sealed class BoxDropdownPropertyHandler : FilePluginBase
{
    private static readonly LongId propertyDefinitionId = (LongId)(-988L);

    private readonly string propertyName;

    private readonly List<BoxPropertyDropdownEntry> entries;

    public BoxDropdownPropertyHandler(IProjectInfo projectInfo)
    {
        propertyName = CommandFactory.mye.__n491ece08d252976eeff24f75();
        List<KeyValueStringString> properties = projectInfo.GetProperties();
        entries = properties.Select((KeyValueStringString x) => new BoxPropertyDropdownEntry
        {
            Key = x.Key,
            DisplayValue = x.Value,
            Id = x.Key,
        }).ToList();
    }

    public override string GetPluginName()
    {
        return propertyName;
    }

    public override LongId __ne8f98bbec285f41a08d59f36()
    {
        return propertyDefinitionId;
    }

    public override PropertyType GetFileTypeInfo()
    {
        return PropertyType.List;
    }

    public override List<ResourceKind> GetAllowedAssetTypes()
    {
        return new List<ResourceKind>() { ResourceKind.Model, ResourceKind.IFC, ResourceKind.Drawing, ResourceKind.View };
    }

    public override int GetSortOrder()
    {
        return 200;
    }

    public override int GetVersion()
    {
        return 5;
    }

    public override bool IsSupported()
    {
        return true;
    }

    public static string GetStatusKey(PluginWeb_File pluginWeb_File)
    {
        return pluginWeb_File?.GetPropertyIfExists(propertyDefinitionId)?.DropdownValue?.SelectedEntry?.Key;
    }

    public static string GetStatusDisplayValue(PluginWeb_File pluginWeb_File)
    {
        return pluginWeb_File?.GetPropertyIfExists(propertyDefinitionId)?.DropdownValue?.SelectedEntry?.DisplayValue;
    }

    public override void __nd7365f7c1c19854ffde08fc7(UploadPluginBase attributeContext, List<PluginWeb_File> pluginWeb_Files)
    {
        //copy status to part tags
        foreach (PluginWeb_File item in pluginWeb_Files)
        {
            var @do = FindProperty(item);
            if (@do == null) { continue; }

            if (item.BoxData?.SelectedStatusId == null)
            {
                continue;
            }

            BoxPropertyDropdownEntry boxPropertyDropdownEntry = item.BoxData.StatusDropdown?.Entries.Find((BoxPropertyDropdownEntry x) => x.Key == item.BoxData.SelectedStatusId.ToString());
            if (boxPropertyDropdownEntry != null)
            {
                @do.DropdownValue.SelectedEntry = boxPropertyDropdownEntry;
                @do.DropdownValue.SelectedKey = boxPropertyDropdownEntry.Key;
                @do.TextValue = boxPropertyDropdownEntry.DisplayValue;
            }
        }
    }

    public override PluginWeb_Property CreateProperty()
    {
        BoxPropertyDropdown boxPropertyDropdown = new BoxPropertyDropdown();
        boxPropertyDropdown.Entries = entries;

        return new PluginWeb_Property
        {
            PropertyName = GetPluginName(),
            RequiredForAssetTypes = GetAllowedAssetTypes(),
            PropertyDefinitionMasterID = __ne8f98bbec285f41a08d59f36(),
            PropertyType = GetFileTypeInfo(),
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

    public override string GetRequiredValue(PluginWeb_File pluginWeb_File)
    {
        return GetStatusDisplayValue(pluginWeb_File);
    }

    public override bool IsApplicable(UploadPluginBase attributeContext)
    {
        return ServiceLocator2.mdd();
    }

    protected override bool TrySetValue(UploadPluginBase attributeContext, PluginWeb_File pluginWeb_File, PluginWeb_Property property, object value, ref string exceptionMessage)
    {
        if (property == null)
        {
            exceptionMessage = StringPool.GetString(744371692);
            return false;
        }

        string @do = Convert.ToString(value);
        BoxPropertyDropdownEntry boxPropertyDropdownEntry = property.DropdownValue.Entries.Find((BoxPropertyDropdownEntry x) => x.Key == @do);
        if (boxPropertyDropdownEntry == null)
        {
            exceptionMessage = string.Format(StringPool.GetString(744370699), value);
            return false;
        }

        property.DropdownValue.SelectedEntry = boxPropertyDropdownEntry;
        property.DropdownValue.SelectedKey = boxPropertyDropdownEntry.Key;
        property.TextValue = boxPropertyDropdownEntry.DisplayValue;
        return true;
    }

    public override bool CanApplyToFiles(UploadPluginBase attributeContext, List<PluginWeb_File> pluginWeb_Files)
    {
        return true;
    }
}
