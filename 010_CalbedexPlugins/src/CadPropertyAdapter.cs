/*
 * Adapts one CAD box property definition to the upload plugin's property-handler contract.
 * Identity, display name, asset types and kind come straight from the wrapped CAD_BoxProperty.
 * Values reach files in two ways: ProcessFiles pulls them in bulk from the session gateway, and
 * ValidateFileProperty stamps a single delivered value. Both paths go through StampPropertyValue,
 * which writes the value into the typed slot matching GetAssetKind and mirrors it into TextValue.
 * GetFileValue reads that typed slot back.
 */
using System;
using System.Collections.Generic;
using Calbedex.Plugins.Core.RPC;
using Calbedex.Plugins.Core.Upload.RPC.Models;
using CustomPropertyId = Calbedex.Plugins.Core.Upload.Dialog.Properties.CustomPropertyId;

internal sealed class CadPropertyAdapter : FilePropertyHandler
{
    private readonly CAD_BoxProperty boxProperty;
    private readonly int precision;
    private readonly int maxLength;

    /// <summary>
    /// The priority and smallest-ambit overrides return these two constructor values unchanged, so
    /// callers that do not pass them get the defaults shown here.
    /// </summary>
    public CadPropertyAdapter(CAD_BoxProperty boxProperty, int precision = 99, int maxLength = 100)
    {
        this.boxProperty = boxProperty;
        this.precision = precision;
        this.maxLength = maxLength;
    }

    public override string GetDisplayName() => boxProperty.PropertyName;

    public override LongId GetPropertyDefinitionId() => (long)boxProperty.PropertyDefinitionMasterID;

    public override List<ViewKind> GetAssetTypes() => ListConverter.FromCadTypes(boxProperty.RequiredForAssetTypes);

    /// <summary>
    /// Reports the constructor's maxLength as the priority.
    /// </summary>
    public override int GetPriority() => maxLength;

    public override int ExpectedSmallestAmbit() => precision;

    public override bool SupportsEditing() => true;

    public override PropertyKind GetAssetKind() => ListConverter.ToPropertyKind(boxProperty.PropertyType);

    public override PluginWeb_Property GetEmptyPropertyObject()
    {
        return ListConverter.ToPluginProperty(boxProperty);
    }

    /// <summary>
    /// An upload setting keyed by this property's definition id can veto editing. If its value
    /// lacks the expected resource text, the message is that resource prefix followed by the
    /// setting value. With no such setting, editability falls back to the box property's IsEditable
    /// flag, with an empty message when editable.
    /// </summary>
    public override bool CheckEditable(UploadContext plugin, PluginWeb_File file, out string rejectionMessage)
    {
        string key = GetPropertyDefinitionId().ToString();
        string strVal;
        if (plugin.GetUploadState2().UploadSettings.TryGetSetting(key, out strVal))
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

    /// <summary>
    /// Only the first folder in the list is searched, as the root for the file's folder id.
    /// Drawings and views are checked against the folder's drawing metadata list, and models
    /// against its model metadata list. Any other asset type, a missing folder or empty input
    /// yields false.
    /// </summary>
    public override bool IsRequiredFor(List<PluginWeb_Folder> requiredbyFolders, PluginWeb_File file)
    {
        if (file == null || !file.BoxData.FolderId.HasValue || requiredbyFolders == null || requiredbyFolders.Count <= 0)
        {
            return false;
        }

        PluginWeb_Folder folder = FolderPaths.FindFolderById(requiredbyFolders[0], file.BoxData.FolderId.Value);
        if (folder == null)
        {
            return false;
        }

        bool requiredForDrawing = (file.FileAssetType == ViewKind.Drawing || file.FileAssetType == ViewKind.View)
            && folder.RequiredDrawingMetaData.Contains(GetPropertyDefinitionId());
        bool requiredForModel = file.FileAssetType == ViewKind.Model
            && folder.RequiredModelMetaData.Contains(GetPropertyDefinitionId());
        return requiredForDrawing | requiredForModel;
    }

    public override bool IsRequired(UploadContext aPlugin)
    {
        return true;
    }

    /// <summary>
    /// Does nothing unless an upload setting exists for this definition id and differs from both
    /// skip values. The setting value is passed to the gateway, which returns values keyed by
    /// native file GUID. Each file that has a matching property and an entry in that map gets
    /// stamped.
    /// </summary>
    public override void ProcessFiles(UploadContext aPlugin, List<PluginWeb_File> results)
    {
        string dbid = this.GetPropertyDefinitionId().ToString();
        if (!aPlugin.GetUploadState2().UploadSettings.TryGetSetting(dbid, out string strVal))
        {
            return;
        }
        if (strVal.Equals(ResourceStrings.Get(-697910797)) || strVal.Equals(ResourceStrings.Get(-697915912)))
        {
            return;
        }
        Logger.LogInfo(string.Concat(ResourceStrings.Get(-697936075), dbid, ResourceStrings.Get(-697936056), strVal), null);

        Dictionary<string, string> cadValues = aPlugin.GetUploadSession().GetGateway().GetValues(strVal);
        foreach (PluginWeb_File result in results)
        {
            PluginWeb_Property prop = FindPropertyFor(result);
            if (prop != null && cadValues.TryGetValue(result.NativeFileGuid, out string value))
            {
                StampPropertyValue(prop, value);
            }
        }
    }

    /// <summary>
    /// A null config returns false, and the message is never altered in either case.
    /// </summary>
    protected override bool ValidateFileProperty(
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

    /// <summary>
    /// Required-ness is recomputed only when the notifying handler has definition id -996. If the
    /// context or its upload state is null, IsRequiredFor receives null folders and the property
    /// becomes not required.
    /// </summary>
    protected override void NotifyDependent(UploadContext plugin, FilePropertyHandler customHook, PluginWeb_File file, object storedCustompropertyValue)
    {
        if (customHook != null && (long)customHook.GetPropertyDefinitionId() == -996L)
        {
            PluginWeb_Property pwp = FindPropertyFor(file);
            if (pwp != null)
            {
                pwp.IsRequired = IsRequiredFor(plugin?.GetUploadState2()?.GetFolders(), file);
            }
        }
    }

    /// <summary>
    /// Date input may be a string, parsed by Convert.ToDateTime in the current culture, or a
    /// DateTime; TextValue then holds its long date form. List input is matched by entry Key, and
    /// TextValue takes the selected entry's DisplayValue. Any exception during this is logged with
    /// the value, property name and type, not rethrown.
    /// </summary>
    private void StampPropertyValue(
        PluginWeb_Property folderPropertyConfig,
        object deliveryPropertyValue)
    {
        try
        {
            switch (this.GetAssetKind())
            {
                case PropertyKind.Text:
                    {
                        folderPropertyConfig.TextValue = deliveryPropertyValue as string;
                        break;
                    }
                case PropertyKind.Date:
                    {
                        folderPropertyConfig.DateTimeValue = deliveryPropertyValue is string text ? Convert.ToDateTime(text) : deliveryPropertyValue as DateTime?;
                        folderPropertyConfig.TextValue = folderPropertyConfig.DateTimeValue.Value.ToLongDateString();
                        break;
                    }
                case PropertyKind.List:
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
                    Logger.LogError(string.Format(ResourceStrings.Get(-697936060), this.GetAssetKind()), null);
                    break;
            }
        }
        catch (Exception e)
        {
            Logger.LogError(string.Format(ResourceStrings.Get(-697937788), deliveryPropertyValue, folderPropertyConfig.PropertyName, folderPropertyConfig.PropertyType), e);
        }
    }

    /// <summary>
    /// Dates come back in the default DateTime.ToString format, not the long date form stored in
    /// TextValue. Date and List results can be null when nothing is set. Empty is returned for a
    /// file without this property or for an unsupported kind.
    /// </summary>
    public override string GetFileValue(PluginWeb_File pwFile)
    {
        PluginWeb_Property pp = FindPropertyFor(pwFile);
        if (pp == null)
        {
            return string.Empty;
        }
        switch (this.GetAssetKind())
        {
            case PropertyKind.Text:
                return pp.TextValue;
            case PropertyKind.Date:
                return pp.DateTimeValue?.ToString();
            case PropertyKind.List:
                return pp.DropdownValue.SelectedEntry?.ToString();
            default:
                Logger.LogError(string.Format(ResourceStrings.Get(-697936060), this.GetAssetKind()), null);
                break;
        }
        return string.Empty;
    }

    public override bool CanProcess(UploadContext plugin, List<PluginWeb_File> presentCadFiles)
    {
        return true;
    }
}
