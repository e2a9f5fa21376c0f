/*
 * Shows, for each drawing or view file, the view item linked to it, as that item's name and scale,
 * as a read-only notice, and with a hidden tag where the item is hidden. ProcessFiles builds the
 * model upload collections and registers their levels. It fills the cached view item list from the
 * upload state's links once, then maps levels for each file and writes the matching item into that
 * file's property row. ValidateFileProperty looks up a chosen item by guid in that same cache, so
 * the cache has to be filled first. NotifyDependent reacts when the handler with id -997 changes
 * on a non-model file, and sends a derived value back through ProcessFileProperty.
 */
using Calbedex.Plugins.Core.Upload.RPC.Models;
using System.Collections.Generic;
using System;
using System.Linq;
using Calbedex.Plugins.Core.Upload.Dialog.Properties;

internal sealed class ActiveViewProperty : FilePropertyHandler
{
    /// <summary>
    /// A fresh GUID made once per process and shared by all instances, used as a marker value;
    /// ValidateFileProperty treats it like an empty selection and clears the property.
    /// </summary>
    private static string _notAvailableLoadingMark = Guid.NewGuid().ToString();
    private string _titleNameId = MessageCatalog.ActiveViewPropertyName.GetText();
    private string _titleTagString = MessageCatalog.HiddenViewTag.GetText();
    private string _titleWarnMessage = MessageCatalog.ReadOnlyViewText.GetText();
    /// <summary>
    /// Cache of view items, null until ProcessFiles or SetViewItems fills it; ValidateFileProperty
    /// calls Find on it, so it must be set before any validation.
    /// </summary>
    private List<ObjectCopy> _viewItemList;

    #region Implementation
    public override string GetDisplayName() => _titleNameId;
    public override LongId GetPropertyDefinitionId() => ((LongId)(-995L));
    public override List<ViewKind> GetAssetTypes() => new List<ViewKind>
    {
        ViewKind.Drawing,
        ViewKind.View,
    };
    public override int GetPriority() => 125;
    public override int ExpectedSmallestAmbit() => 11;
    public override bool SupportsEditing() => true;
    public override PropertyKind GetAssetKind() => PropertyKind.Text;

    public List<ObjectCopy> GetViewItems() => _viewItemList;
    public void SetViewItems(List<ObjectCopy> value) => _viewItemList = value;

    public override string GetDescription() => MessageCatalog.ActiveViewPropertyDescription.GetText();

    public override PluginWeb_Property GetEmptyPropertyObject()
    {
        var pluginWebProp = new PluginWeb_Property();
        pluginWebProp.PropertyName = GetDisplayName();
        pluginWebProp.RequiredForAssetTypes = GetAssetTypes();
        pluginWebProp.PropertyDefinitionMasterID = GetPropertyDefinitionId();
        pluginWebProp.PropertyType = GetAssetKind();
        pluginWebProp.TextValue = null;
        pluginWebProp.DropdownValue = null;
        pluginWebProp.AdditionalText = null;
        return pluginWebProp;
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
        return true;
    }

    public override List<CustomPropertyId> GetCustomPropertyIds()
    {
        var loadedProps = new List<CustomPropertyId>() { CustomPropertyId.ActiveViewPropertyId };
        return loadedProps;
    }

    public override void ProcessFiles(UploadPluginBase editorPermissions, List<PluginWeb_File> fileList)
    {
        var collections = ComparisonReports.BuildModelUpload(editorPermissions.GetSessionView().GetSessionModel().ProgramLink(), editorPermissions.GetUploadState2());
        LevelMapper.RegisterLevels(collections.GetItems());
        // The cache is rebuilt only when it is null or empty, so later calls reuse the first list
        // even if the upload state's links have changed since.
        if (EnumHelpers.IsEmptyOrNullSequence<ObjectCopy>(GetViewItems()))
        {
            var rawItems = editorPermissions.GetUploadState().GetLinks();
            SetViewItems(rawItems.Select((item) =>
            {
                var itemTemp = item;
                return new ObjectCopy(itemTemp);
            }).ToList());
        }
        foreach (var tFile in fileList)
        {
            // Levels are mapped per file against the collections built once above, before the
            // file's view item is looked up.
            LevelMapper.MapDrawingLevels(editorPermissions.GetUploadState(), editorPermissions.GetUploadState2().Options, tFile, collections.GetItems(), collections.GetFolders(), GetViewItems());
            var propertyValueObj = LevelMapper.FindDrawingFor(editorPermissions.GetUploadState(), tFile, GetViewItems());
            // Files with no matching view item, or with no property row of this handler, are left
            // unchanged.
            if (propertyValueObj == null)
            {
                continue;
            }
            var wProp = FindPropertyFor(tFile);
            if (wProp == null)
            {
                continue;
            }

            // The hidden tag is set whether or not the item is read-only; a non-hidden item leaves
            // AdditionalText as it was.
            if (propertyValueObj.GetIsHidden())
            {
                wProp.AdditionalText = _titleTagString;
            } 
            // A read-only item shows the warning text in a subtle font instead of its name and
            // scale.
            if (propertyValueObj.GetIsReadOnly())
            {
                wProp.TextValue = _titleWarnMessage;
                wProp.IsFontSubtle = true;
            }
            else
            {
                wProp.TextValue = BoxPropertyDropdownBuilder.FormatWithUnit(propertyValueObj.Path.Name, propertyValueObj.Path.GetScale().Value);
            }
        }
    }

    protected override bool ValidateFileProperty(UploadPluginBase editorPermissions, PluginWeb_File tFile, PluginWeb_Property property, object val, ref string resultMessage)
    {
        // Convert.ToString turns null into an empty string, so null, empty and the marker all take
        // the clearing branch and succeed.
        var selectedGuid = Convert.ToString(val);
        // Reset first, so only the read-only branch below leaves the font subtle.
        property.IsFontSubtle = false;
        if (string.IsNullOrEmpty(selectedGuid) || selectedGuid == _notAvailableLoadingMark)
        {
            property.TextValue = string.Empty;
            property.AdditionalText = null;
            return true;
        }
        // A guid not found in the cache fails validation, and the message ends with the rejected
        // guid.
        var selectedViewItem = GetViewItems().Find((viewItem) => viewItem.Guid == selectedGuid);
        if (selectedViewItem == null)
        {
            resultMessage = ResourceStrings.LookupString(-337315491) + selectedGuid;
            return false;
        }
        // Unlike ProcessFiles, a read-only item returns before the hidden check, so it never gets
        // the hidden tag here.
        property.AdditionalText = null;
        if (selectedViewItem.GetIsReadOnly())
        {
            property.TextValue = _titleWarnMessage;
            property.IsFontSubtle = true;
            return true;
        }
        // A missing scale is formatted as the default value instead of failing.
        property.TextValue = BoxPropertyDropdownBuilder.FormatWithUnit(selectedViewItem.Path.Name, selectedViewItem.Path.GetScale().GetValueOrDefault());
        if (selectedViewItem.GetIsHidden())
        {
            property.AdditionalText = _titleTagString;
        }
        return true;
    }

    protected override void NotifyDependent(UploadPluginBase editorPermissions, FilePropertyHandler handler, PluginWeb_File file, object newValueId)
    {
        // Only changes from the handler with id -997 matter, and model files are ignored.
        if ((long)handler.GetPropertyDefinitionId() != -997L || file.IsModel())
        {
            return;
        }
        var newVal = string.Empty;
        // A file on its default source gets the marker, which validation turns into an empty
        // value.
        if (CadFilePropertyProvider.IsDefaultSource(file))
        {
            newVal = _notAvailableLoadingMark;
        }
        else
        {
            var entryId = CadFilePropertyProvider.GetDropdownEntryId(file);
            // A missing document, a missing item list or no item with the dropdown entry's guid
            // all leave newVal empty, which also clears the property.
            var nestedDrawing = editorPermissions.GetUploadState().FindDocumentByGuid(file.NativeFileGuid)?.GetItems()?.Find(drawing => drawing.Guid == entryId);
            if (nestedDrawing != null)
            {
                newVal = nestedDrawing.Title ?? string.Empty;
            }
        }
        var resultMessage = string.Empty;
        // A failed update is only logged as a warning; the caller is not told.
        if (!ProcessFileProperty(editorPermissions, file, newVal, ref resultMessage))
        {
            Logger.LogWarning(ResourceStrings.LookupString(-337315411) + resultMessage, null);
        }
    }
    #endregion

    public override string GetFileValue(PluginWeb_File rowPluginWeb)
    {
        // A file without this handler's property row yields an empty string.
        var prop = FindPropertyFor(rowPluginWeb);
        if (prop != null)
        {
            return prop.TextValue;
        }
        return string.Empty;
    }

    public override bool CanProcess(UploadPluginBase editorPermissions, List<PluginWeb_File> bulkFiles)
    {
        return true; // nothing to bulk edit
    }
}
