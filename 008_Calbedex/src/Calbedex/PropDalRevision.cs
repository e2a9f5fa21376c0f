/*
 * Supplies the text "Revision" property for drawing and view files, filled from a shared list of
 * view statuses. ApplyValues builds that list from the model's views when it is empty, refreshes
 * each file's status through ViewStatusResolver, and writes one of three things: a formatted
 * revision, the unreadable marker, or a mismatch note. When the active view property changes,
 * ApplyViewPortName turns the chosen viewport into a view key and passes it to
 * TryApplyPropertyValue. TryUpdateValue resolves such a key by finding the status with that Guid.
 * A random key generated once per process stands for the default view and clears the value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calbedex.Plugins.Core.Client.Shared.Modelcheck.RPC.Model;
using Calbedex.Plugins.Core.Client.Shared.Models;
using Calbedex.Plugins.Core.Client.Shared.Services.CadService;
using Calbedex.Plugins.Core.RPC;
using Calbedex.Plugins.Core.Services;
using Calbedex.Plugins.Core.Services.Interfaces;
using Calbedex.Plugins.Core.Upload.RPC.Models;

internal sealed partial class ViewPropertyPlugin : PluginPropertyBase
{

    /// <summary>
    /// Localizes the three display strings once per instance, so every later ApplyValues or
    /// TryUpdateValue call reuses the same label, mismatch note and unreadable marker.
    /// </summary>
    public ViewPropertyPlugin()
    {
        propertyName = FormatHelper.Localize("Revision");
        mismatchText = FormatHelper.Localize("Revision's not matching between the models or unable to read data");
        unreadableText = FormatHelper.Localize("Unable to read data");
    }

    /// <summary>
    /// Generates a fresh GUID string once per process for the default view, so it is not expected
    /// to equal any real view Guid; TryUpdateValue treats it like an empty key.
    /// </summary>
    static ViewPropertyPlugin() => defaultViewKey = Guid.NewGuid().ToString();

    public override string PropertyName()
    {
        return propertyName;
    }

    public override EntityId PropertyDefinitionId()
    {
        return EntityId.Revision;
    }

    public override List<AssetFileType> RequiredAssetTypes()
    {
        // Only drawings and views need this property.
        return new List<AssetFileType>() { AssetFileType.Drawing, AssetFileType.View };
    }

    public override int SortOrder()
    {
        return 125;
    }

    public override int Priority()
    {
        return 11;
    }

    public override bool IsEnabled()
    {
        return true;
    }

    public override PropertyTypeEnum PropertyType()
    {
        return PropertyTypeEnum.Text;
    }

    /// <summary>
    /// Shared status list read by ApplyValues and TryUpdateValue; a null or empty list is rebuilt
    /// from the model on the next ApplyValues.
    /// </summary>
    public List<ViewStatus> GetElements()
    {
        return elements;
    }

    public void SetElements(List<ViewStatus> _viewData)
    {
        elements = _viewData;
    }

    public override string DisplayLabel()
    {
        return FormatHelper.Localize("This property will return a revision property from a selected model");
    }

    /// <summary>
    /// Builds the template with no text, dropdown or additional text; per-file values come later
    /// from ApplyValues or TryUpdateValue.
    /// </summary>
    public override PluginWeb_Property CreatePropertyDefinition()
    {
        var propertyModelNumber = new PluginWeb_Property();
        propertyModelNumber.PropertyName = PropertyName();
        propertyModelNumber.RequiredForAssetTypes = AssetTypeConverter.ToRequiredAssetTypes(RequiredAssetTypes());
        propertyModelNumber.PropertyDefinitionMasterID = PropertyDefinitionId();
        propertyModelNumber.PropertyType = PropertyType();
        propertyModelNumber.TextValue = null;
        propertyModelNumber.DropdownValue = null;
        propertyModelNumber.AdditionalText = null;

        return propertyModelNumber;
    }

    /// <summary>
    /// There is never a default text: the result is false with an empty message.
    /// </summary>
    public override bool TryGetDefaultText(UploadContext projectDescriptor, PluginWeb_File file, out string errorMessage)
    {
        errorMessage = string.Empty;
        return false;
    }

    public override bool MatchesFolder(List<PluginWeb_Folder> availableFolder, PluginWeb_File file)
    {
        return false;
    }

    public override bool CanHandle(UploadContext projectDescriptor)
    {
        return true;
    }

    public override List<CustomPropertyId> CustomPropertyIds()
    {
        return new List<CustomPropertyId>() { CustomPropertyId.ActiveViewPropertyId };
    }

    public override void ApplyValues(UploadContext projectDescriptor, List<PluginWeb_File> allInputFiles)
    {
        // The level query is built once, and its levels and level names are passed to every
        // per-file status update below.
        var fileManager = LevelQueryFactory.Create(projectDescriptor.GetCadConnection().GetModel(), projectDescriptor.GetSettings());

        // The list is built only when null or empty, so statuses kept from an earlier call or set
        // through SetElements are reused rather than rebuilt.
        if (CollectionHelper.IsNullOrEmpty(GetElements()))
        {
            List<ViewData> viewData = projectDescriptor.GetModelData().GetViews();
            SetElements(viewData.Select(view => new ViewStatus(view)).ToList());
        }

        foreach (var file in allInputFiles)
        {
            // Each file's status is refreshed before it is looked up, so the lookup sees the
            // updated entry; files with no status or no property are left as they are.
            ViewStatusResolver.UpdateViewStatus(projectDescriptor.GetModelData(), projectDescriptor.GetSettings().ProjectId, file, fileManager.GetLevels(), fileManager.GetLevelNames(), GetElements());
            ViewStatus viewStatus = ViewStatusResolver.FindViewStatus(projectDescriptor.GetModelData(), file, GetElements());

            if (viewStatus == null)
                continue;
            PluginWeb_Property propertyModelNumber = GetFileProperty(file);
            if (propertyModelNumber != null)
            {
                // The mismatch note is only written when a mismatch exists; otherwise any existing
                // AdditionalText is kept.
                if (viewStatus.HasMismatch())
                    propertyModelNumber.AdditionalText = mismatchText;
                // Unreadable takes precedence over the revision; a null revision number is
                // formatted as 0.
                propertyModelNumber.TextValue = viewStatus.IsUnreadable() ? unreadableText : DropdownHelper.FormatRevision(viewStatus.Revision.Name, viewStatus.Revision.Number.GetValueOrDefault());
            }
        }
    }

    /// <summary>
    /// The value is a view Guid string. An empty key or the default key clears text and note, an
    /// unknown Guid fails, and a known one yields the unreadable marker or the formatted revision.
    /// </summary>
    protected override bool TryUpdateValue(UploadContext projectDescriptor, PluginWeb_File file, PluginWeb_Property pluginWebProperty, object value, ref string errorMessage)
    {
        var guid = Convert.ToString(value);
        // Reset first so only the unreadable branch leaves the subtle font on.
        pluginWebProperty.IsFontSubtle = false;
        if (string.IsNullOrEmpty(guid) || guid == defaultViewKey)
        {
            pluginWebProperty.TextValue = string.Empty;
            pluginWebProperty.AdditionalText = null;
            return true;
        }

        // If several statuses share a Guid, the first one in the list is used.
        var viewStatus = GetElements().Find(element => element.Guid == guid);
        if (viewStatus == null)
        {
            errorMessage = " name not found for " + guid;
            return false;
        }

        // Cleared before the branches so a note from an earlier value does not remain.
        pluginWebProperty.AdditionalText = null;
        if (viewStatus.IsUnreadable())
        {
            pluginWebProperty.TextValue = unreadableText;
            pluginWebProperty.IsFontSubtle = true;
            return true;
        }

        pluginWebProperty.TextValue = DropdownHelper.FormatRevision(viewStatus.Revision.Name, viewStatus.Revision.Number.GetValueOrDefault());
        if (viewStatus.HasMismatch())
            pluginWebProperty.AdditionalText = mismatchText;
        return true;
    }

    protected override void ApplyViewPortName(UploadContext projectDescriptor, PluginPropertyBase customProperty, PluginWeb_File file, object viewDataPropertyValue)
    {
        // Reacts only to changes of the active view property, and never for model files.
        if (customProperty.PropertyDefinitionId() != EntityId.ActiveView)
        {
            return;
        }
        if (file.IsModel())
            return;

        string viewData = string.Empty;
        // The default view maps to defaultViewKey; otherwise the selected id is matched against
        // the file's viewport Guids, and a missing file entry, viewport list or match leaves an
        // empty key.
        if (CadDropdownProperty.IsDefaultView(file))
        {
            viewData = defaultViewKey;
        }
        else
        {

            string fileName = CadDropdownProperty.GetSelectedId(file);
            ViewPortEntry layer = projectDescriptor.GetModelData().GetFileData(file.NativeFileGuid)?.ViewPorts?.Find(viewPort => viewPort.Guid == fileName);

            if (layer != null)
                viewData = layer.View ?? string.Empty;
        }

        string filterMessage = string.Empty;
        // A failure is only logged; the property keeps whatever value it had.
        if (!TryApplyPropertyValue(projectDescriptor, file, viewData, ref filterMessage))
        {
            Logger.LogWarning("Failed to filter views on file with file name : " + filterMessage, null);
        }
    }

    /// <summary>
    /// Returns an empty string, not null, when the file has no such property.
    /// </summary>
    public override string GetValue(PluginWeb_File file)
    {
        PluginWeb_Property propertyModelNumber = GetFileProperty(file);

        if (propertyModelNumber != null)
        {
            return propertyModelNumber.TextValue;
        }
        return string.Empty;
    }

    public override bool CanApply(UploadContext projectDescriptor, List<PluginWeb_File> allInputFiles)
    {
        return true;
    }
}
