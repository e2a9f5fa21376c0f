/*
 * Manages the editable title of each uploaded file and keeps file.Title in step with the property
 * text. PopulateValues loads stored values for the selected files and fills each property,
 * SetValue applies user edits, and ApplyDefaultTitle restores a title built from the CAD name or
 * the existing BIM title. Each of these also sets AdditionalText to the comparison title whenever
 * it differs from the title shown.
 */
using Calbedex.Plugins.Core.Upload.RPC.Models;
using RPC = Calbedex.Plugins.Core.RPC;
using System;
using System.Collections.Generic;

/// <summary>
/// Defines the title web property. 
/// Drawing files use the stored title value when one exists, other files keep their current title.
/// </summary>
internal sealed class TitleProperty : PluginPropertyBase
{
    #region Overrides - Properties

    public override string PropertyName => FormatHelper.Format("Title");

    public override EntityId PropertyDefinitionMasterId => (EntityId)(-987L);

    public override List<AssetFileType> RequiredForAssetTypes => new List<AssetFileType>() { AssetFileType.Drawing, AssetFileType.View, AssetFileType.Model, AssetFileType.IFC };

    public override int Width => 225;

    public override int Position => 1;

    public override bool IsEnabled => true;

    public override RPC.PropertyTypeEnum PropertyType => RPC.PropertyTypeEnum.Text;

    public override string DisplayName => FormatHelper.Format(Resources.GetString(2140982893));

    #endregion

    #region Overrides - Methods

    public override PluginWeb_Property CreateProperty()
    {
        var newProperty = new PluginWeb_Property();
        newProperty.PropertyName = this.PropertyName;
        newProperty.RequiredForAssetTypes = this.RequiredForAssetTypes.GetAssetTypes();
        newProperty.PropertyDefinitionMasterID = this.PropertyDefinitionMasterId;
        newProperty.PropertyType = this.PropertyType;
        newProperty.TextValue = null;
        newProperty.DropdownValue = null;
        return newProperty;
    }

    public override bool IsApplicable(UploadContext plugin) => true;

    public override bool TryGetText(UploadContext plugin, PluginWeb_File file, out string errorString)
    {
        errorString = string.Empty;
        return false;
    }

    public override bool RequiresFolder(List<PluginWeb_Folder> folders, PluginWeb_File file) => false;

    public override void PopulateValues(UploadContext plugin, List<PluginWeb_File> selectedFiles)
    {
        // Stored values are read once for all selected files and matched to each file by its
        // native GUID below.
        var storedTitles = MetadataReader.GetPropertyValues(plugin, this.PropertyDefinitionMasterId, selectedFiles);

        foreach (var file in selectedFiles)
        {
            var property = FindProperty(file);
            if (property == null)
                continue;

            // A failure for one file is logged and the loop moves on, so the remaining files are
            // still filled.
            try
            {
                var storedTitle = storedTitles.Find(x => x.Key == file.NativeFileGuid);
                // Null-conditional access covers files with no stored entry; a non-drawing, or an
                // entry with an empty key or value, keeps the file's current title.
                if (!string.IsNullOrEmpty(storedTitle?.Key) && !string.IsNullOrEmpty(storedTitle?.Value) && file.IsDrawing())
                {
                    // A drawing with a stored value takes that value
                    property.TextValue = storedTitle.Value;
                    file.Title = storedTitle.Value;
                }
                else
                {
                    property.TextValue = file.Title;
                }

                property.AdditionalText = ShowIfValuesAreDifferenceInBox(file.Title, file.NativeCadName, file.ExistingBimTitle);
            }
            catch (Exception ex)
            {
                Logger.LogException(Resources.GetString(2140982844), ex);
            }
        }
    }

    /// <summary>
    /// Returns the normalized comparison title only when it differs from the normalized title, else
    /// an empty string; the comparison source is the existing BIM title when the export-title flag
    /// is on and the CAD name otherwise. Example: title "A-101" against "A-102" returns the
    /// normalized "A-102"; titles equal after normalizing give an empty string.
    /// </summary>
    private static string ShowIfValuesAreDifferenceInBox(string title, string nativeCadName, string existingBimTitle)
    {
        string compareTitle = FeatureFlags.TeklaUseExportTitleChecked() ? existingBimTitle : nativeCadName;
        if (TextCleaner.Normalize(title) != TextCleaner.Normalize(compareTitle))
            return TextCleaner.Normalize(compareTitle);
        return string.Empty;
    }

    protected override bool SetValue(UploadContext plugin, PluginWeb_File file, PluginWeb_Property property, object propertyValue, ref string errorString)
    {
        // Model files accept any value but keep their title unchanged.
        if (file.IsModel())
        {
            return true;
        }

        var titleText = Convert.ToString(propertyValue);
        // The property is looked up from the file again rather than taken from the parameter.
        var property2 = FindProperty(file);
        if (property2 == null)
            return false;

        if (string.IsNullOrEmpty(titleText))
        {
            // No title text set, set it back to the current Tekla value.
            ApplyDefaultTitle(file, property2);
            return true;
        }

        file.Title = titleText;
        property2.TextValue = titleText;
        property2.AdditionalText = ShowIfValuesAreDifferenceInBox(titleText, file.NativeCadName, file.ExistingBimTitle);
        return true;
    }

    /// <summary>
    /// Set the original Tekla value back
    /// </summary>
    public override void ApplyDefaultTitle(PluginWeb_File file, PluginWeb_Property property)
    {
        // With no property nothing changes, not even file.Title.
        if (property == null)
            return;

        string titleText;
        // The CAD name is used when the flag is on or no BIM title exists; only with the flag off
        // and a BIM title present is that title used, and either one is cleaned, then normalized.
        if (FeatureFlags.TeklaUseExportTitleChecked() || string.IsNullOrEmpty(file.ExistingBimTitle))
            titleText = TextCleaner.Normalize(TextCleaner.Clean(file.NativeCadName));
        else
            titleText = TextCleaner.Normalize(TextCleaner.Clean(file.ExistingBimTitle));
        file.Title = titleText;
        property.TextValue = titleText;
        property.AdditionalText = ShowIfValuesAreDifferenceInBox(titleText, file.NativeCadName, file.ExistingBimTitle);
    }

    public override string GetPropertyTextValue(PluginWeb_File file)
    {
        var property = FindProperty(file);
        if (property != null)
            return property.TextValue;
        // Unlike the other property classes, a missing property here logs an error and returns
        // null rather than an empty string.
        Logger.Error($"{Resources.GetString(2140981427)}{file.NativeFileGuid}{Resources.GetString(2140982989)}", null);
        return null;
    }

    public override bool CanSave(UploadContext plugin, List<PluginWeb_File> selectedFiles)
    {
        // Tekla: Nothing to validate for this property
        return true;
    }
    #endregion


}
