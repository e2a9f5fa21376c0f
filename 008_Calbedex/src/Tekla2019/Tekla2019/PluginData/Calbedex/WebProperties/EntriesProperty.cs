/*
 * Supplies a free-text model acronym property for model files and keeps a list of known acronyms
 * beside it. PopulateValues fills that list from the project settings when it finds it null or
 * empty, while GetEntries and SetEntries read and replace it directly. Per-file values are stored
 * as text without checks, TryGetText always refuses, and CanSave always allows saving.
 */
using Calbedex.Plugins.Core.Upload.RPC.Models;
using RPC = Calbedex.Plugins.Core.RPC;
using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Defines the model acronym web property together with the list of available acronyms.
/// </summary>
internal sealed class EntriesProperty : PluginPropertyBase
{
    /// <summary>
    /// Shared by all files; null until PopulateValues or SetEntries assigns it.
    /// </summary>
    private List<ModelAcronym> _availableModelAcronyms;

    #region Overrides - Properties

    public override string PropertyName => FormatHelper.Format("Model Acronym");

    public override EntityId PropertyDefinitionMasterId => (EntityId)(-986L);

    public override List<AssetFileType> RequiredForAssetTypes => new List<AssetFileType>() { AssetFileType.Model };

    public override int Width => 200;

    public override int Position => 3;

    public override bool IsEnabled => true;

    public override RPC.PropertyTypeEnum PropertyType => RPC.PropertyTypeEnum.Text;

    public override string DisplayName => FormatHelper.Format(Resources.GetString(2140981941));

    #endregion

    #region Public - Properties

    public List<ModelAcronym> GetEntries()
    {
        return _availableModelAcronyms;
    }

    public void SetEntries(List<ModelAcronym> acronyms)
    {
        _availableModelAcronyms = acronyms;
    }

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
        newProperty.AdditionalText = null;
        return newProperty;
    }

    public override bool TryGetText(UploadContext plugin, PluginWeb_File file, out string errorString)
    {
        errorString = string.Empty;
        return false;
    }

    public override bool RequiresFolder(List<PluginWeb_Folder> folders, PluginWeb_File file) => false;

    public override bool IsApplicable(UploadContext plugin) => true;

    public override void PopulateValues(UploadContext plugin, List<PluginWeb_File> selectedFiles)
    {
        // An empty list counts as missing, so if the settings return no acronyms the lookup
        // repeats on every call; once the list is filled, this method never refreshes it.
        if (CollectionHelper.IsNullOrEmpty(GetEntries()))
        {
            var acronyms = plugin.GetProjectSettings().GetModelAcronyms();
            SetEntries(acronyms.Select(x => new ModelAcronym(x)).ToList());
        }
    }

    protected override bool SetValue(UploadContext plugin, PluginWeb_File file, PluginWeb_Property property, object propertyValue, ref string errorString)
    {
        // Any value is accepted: it is converted to text, a null becomes an empty string, and true
        // is returned.
        property.TextValue = Convert.ToString(propertyValue);
        return true;
    }

    public override string GetPropertyTextValue(PluginWeb_File file)
    {
        var property = FindProperty(file);
        if (property != null)
            return property.TextValue;
        return string.Empty;
    }

    /// <summary>
    /// No validation applies to acronyms.
    /// </summary>
    public override bool CanSave(UploadContext plugin, List<PluginWeb_File> selectedFiles) => true;

    #endregion
}
