using System;
using System.Collections.Generic;
using Calbedex.Plugins.Core.RPC;
using Calbedex.Plugins.Core.Upload.RPC.Models;

internal sealed class CadPropertyAdapter : CustomPropertyBase
{
    private readonly CAD_BoxProperty boxProperty;
    private readonly int precision;
    private readonly int maxLength;

    public CadPropertyAdapter(CAD_BoxProperty boxProperty, int precision = 99, int maxLength = 100)
    {
        this.boxProperty = boxProperty;
        this.precision = precision;
        this.maxLength = maxLength;
    }

    public override string PropertyName => boxProperty.PropertyName;

    public override EntityId PropertyDefinitionMasterId => boxProperty.PropertyDefinitionMasterID;

    public override List<AssetType> RequiredForAssetTypes => ListConverter.FromCadTypes(boxProperty.RequiredForAssetTypes);

    public override int MaxLength => maxLength;

    public override int Precision => precision;

    public override PropertyTypeEnum PropertyType => boxProperty.PropertyType;

    public override PluginWeb_Property CreateProperty()
    {
        return PluginWeb_Property.From(boxProperty);
    }

    public override bool CanEdit(UploadContext plugin, PluginWeb_File file, out string rejectionMessage)
    {
        string key = StringHelper.ToIdString(PropertyDefinitionMasterId);
        string strVal;
        if (plugin.GetPluginModel().CadFileProperties.TryGetValue(key, out strVal))
        {
            if (!strVal.Contains(ResourceStrings.Get(-697910585)))
            {
                rejectionMessage = string.Concat(ResourceStrings.Get(-697935995), strVal);
                return false;
            }
        }

        rejectionMessage = boxProperty.IsEditable ? string.Empty : ResourceStrings.Get(-697935924);
        return boxProperty.IsEditable;
    }

    public override bool CanAddToFolder(List<PluginWeb_Folder> requiredbyFolders, PluginWeb_File file)
    {
        if (file == null || !file.FolderID.HasValue || requiredbyFolders == null || requiredbyFolders.Count <= 0)
        {
            return false;
        }

        PluginWeb_Folder folder = FolderLookup.FindFolder(requiredbyFolders[0], file.FolderID.Value);
        if (folder == null)
        {
            return false;
        }

        bool requiredForDrawing = (file.FileAssetType == AssetType.Drawing || file.FileAssetType == AssetType.View)
            && folder.RequiredDrawingMetaData.Contains(PropertyDefinitionMasterId);
        bool requiredForModel = file.FileAssetType == AssetType.Model
            && folder.RequiredModelMetaData.Contains(PropertyDefinitionMasterId);
        return requiredForDrawing | requiredForModel;
    }

    public override bool IsApplicable(UploadContext aPlugin)
    {
        return true;
    }

    public override void LoadValues(UploadContext aPlugin, List<PluginWeb_File> results)
    {
        string dbid = StringHelper.ToIdString(this.PropertyDefinitionMasterId);
        if (!aPlugin.GetPluginModel().CadFileProperties.TryGetValue(dbid, out string strVal))
        {
            return;
        }
        if (strVal.Equals(ResourceStrings.Get(-697910797)) || strVal.Equals(ResourceStrings.Get(-697915912)))
        {
            return;
        }
        AppInfo2.GetLogger().Log(string.Concat(ResourceStrings.Get(-697936075), dbid, ResourceStrings.Get(-697936056), strVal), null, false, true);

        Dictionary<string, string> cadValues = aPlugin.GetCadPropertyRepository().GetAllForProperty(strVal);
        foreach (PluginWeb_File result in results)
        {
            PluginWeb_Property prop = GetPropertyFor(result);
            if (prop != null && cadValues.TryGetValue(result.Guid, out string value))
            {
                StampPropertyValue(prop, value);
            }
        }
    }

    protected override bool TrySetValue(
        UploadContext aPlugin,
        PluginWeb_File file,
        PluginWeb_Property folderPropertyConfig,
        object deliveryPropertyValue,
        ref string message
        )
    {
        if (folderPropertyConfig != null)
        {
            StampPropertyValue(folderPropertyConfig, deliveryPropertyValue);
            return true;
        }
        return false;
    }

    public override List<CustomPropertyId> GetCustomPropertyIds()
    {
        return new List<CustomPropertyId>
        {
            CustomPropertyId.BoxFolderPropertyConfig
        };
    }

    protected override void UpdateRequiredState(UploadContext plugin, CustomPropertyBase customHook, PluginWeb_File file, object storedCustompropertyValue)
    {
        if (customHook != null && (long)customHook.PropertyDefinitionMasterId == -996L)
        {
            PluginWeb_Property pwp = GetPropertyFor(file);
            if (pwp != null)
            {
                pwp.IsRequired = CanAddToFolder(plugin?.GetPluginModel()?.GetFolders(), file);
            }
        }
    }

    private void StampPropertyValue(
        PluginWeb_Property folderPropertyConfig,
        object deliveryPropertyValue)
    {
        try
        {
            switch (this.PropertyType)
            {
                case PropertyTypeEnum.Text:
                    {
                        folderPropertyConfig.TextValue = deliveryPropertyValue as string;
                        break;
                    }
                case PropertyTypeEnum.Date:
                    {
                        folderPropertyConfig.DateTimeValue = deliveryPropertyValue as DateTime?;
                        folderPropertyConfig.TextValue = folderPropertyConfig.DateTimeValue.Value.ToLongDateString();
                        break;
                    }
                case PropertyTypeEnum.Enum:
                    {
                        string value = deliveryPropertyValue as string;
                        folderPropertyConfig.DropdownValue.SelectedEntry =
                            folderPropertyConfig.DropdownValue.Entries.Find(
                                _ =>
                                {
                                    return _.Key == value;
                                }
                            );
                        folderPropertyConfig.TextValue = folderPropertyConfig.DropdownValue.SelectedEntry.DisplayValue;
                        break;
                    }
                default:
                    AppInfo2.GetLogger().Log(string.Format(ResourceStrings.Get(-697936060), this.PropertyType), null, false, true);
                    break;
            }
        }
        catch (Exception e)
        {
            AppInfo2.GetLogger().Log(string.Format(ResourceStrings.Get(-697937788), deliveryPropertyValue, folderPropertyConfig.PropertyName, folderPropertyConfig.PropertyType), e, false, true);
        }
    }

    public override string GetValueAsString(PluginWeb_File pwFile)
    {
        PluginWeb_Property pp = GetPropertyFor(pwFile);
        if (pp == null)
        {
            return string.Empty;
        }
        switch (this.PropertyType)
        {
            case PropertyTypeEnum.Text:
                return pp.TextValue;
            case PropertyTypeEnum.Date:
                return pp.DateTimeValue?.ToString();
            case PropertyTypeEnum.Enum:
                return pp.DropdownValue.SelectedEntry?.ToString();
            default:
                AppInfo2.GetLogger().Log(string.Format(ResourceStrings.Get(-697936060), this.PropertyType), null, false, true);
                break;
        }
        return string.Empty;
    }

    public override bool ValidateFiles(UploadContext plugin, List<PluginWeb_File> presentCadFiles)
    {
        return true;
    }
}
