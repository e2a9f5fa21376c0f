/*
 * Abstract base for plugins that each add, validate and propagate one custom property on upload
 * files. UpdateProperties builds each file's property with CreateProperty and merges it into the
 * file's list. ProcessFile later finds that property by definition id and lets the subclass
 * validate the value. It then refreshes the editable and required flags and calls the hook of
 * every other plugin whose definition id was registered with RegisterDefinition. Subclasses supply
 * the identity, the allowed asset types and the checks.
 */
using System.Collections.Generic;
using System.Linq;

using Calbedex.Plugins.Core.Upload.Dialog.Properties;
using Calbedex.Plugins.Core.Upload.RPC.Models;

public abstract class FilePluginBase
{
    #region Abstract methods

    public abstract string GetPluginName();
    public abstract LongId GetPropertyDefinitionId();
    public abstract PropertyType GetFileTypeInfo();
    public abstract List<ResourceKind> GetAllowedAssetTypes();
    public abstract int GetSortOrder();
    public abstract int GetVersion();
    public abstract bool IsSupported();
    public abstract PluginWeb_Property CreateProperty();
    public abstract void SavePropertyData(UploadPluginBase plugin, List<PluginWeb_File> files);
    protected abstract bool ProcessFile(UploadPluginBase mgr, PluginWeb_File properties, PluginWeb_Property propertyModel, object value, ref string invalidMessage);
    public abstract bool CanApplyToFiles(UploadPluginBase mgr, List<PluginWeb_File> files);
    public abstract string GetRequiredValue(PluginWeb_File file);
    public abstract bool IsApplicable(UploadPluginBase mgr);
    public abstract bool CheckEditable(UploadPluginBase mgr, PluginWeb_File file, out string reason);
    public abstract bool IsRequiredFor(List<PluginWeb_Folder> folders, PluginWeb_File file);
    #endregion

    /// <summary>
    /// Definition ids of the plugins that NotifyDependents calls after this plugin processes a
    /// value successfully; RegisterDefinition keeps the list free of duplicates.
    /// </summary>
    private readonly List<LongId> _registeredPropertyIds = new List<LongId>();

    /// <summary>
    /// Defaults to false; subclasses reach it only through IsEditingEnabled and SetEditingEnabled.
    /// </summary>
    bool _isValidated;

    protected bool IsEditingEnabled()
    {
        return _isValidated;
    }

    protected void SetEditingEnabled(bool value)
    {
        _isValidated = value;
    }

    public virtual bool SupportsBatch()
    {
        return false;
    }

    public virtual bool SupportListBoxFolders()
    {
        return false;
    }

    public virtual string GetDescription()
    {
        return string.Empty;
    }

    /// <summary>
    /// Returns false with a message when the file is null or has no property for this plugin, so
    /// UpdateProperties must have added it first. If the protected overload rejects the value, its
    /// message is returned and no flags change. On success, IsEditable, EditableReason and
    /// IsRequired are recomputed before dependents are notified.
    /// </summary>
    public bool ProcessFile(UploadPluginBase mgr, PluginWeb_File properties, object value, ref string invalidMessage)
    {
        var propertyModel = FindProperty(properties);
        if (propertyModel is null)
        {
            invalidMessage = $"Failed to Validate File '{properties?.NativeCadName}'. Could find property '{GetPluginName()}'";
            return false;
        }
        var ret = ProcessFile(mgr, properties, propertyModel, value, ref invalidMessage);
        if (ret)
        {
            propertyModel.IsEditable = CheckEditable(mgr, properties, out var reason);
            propertyModel.EditableReason = reason;
            // With a null mgr the null-conditional chain passes null folders to IsRequiredFor.
            propertyModel.IsRequired = IsRequiredFor(mgr?.GetSettingsStore()?.GetSupportedFileTypes(), properties);
            NotifyDependents(mgr, properties, value);
        }


        return ret;
    }

    public virtual bool ShouldShowInDialog()
    {
        return true;
    }

    public virtual void OnPropertyApplied(PluginWeb_File pluginWebFile, PluginWeb_Property prop)
    { }

    /// <summary>
    /// Registering an id that is already present does nothing.
    /// </summary>
    public void RegisterDefinition(LongId propertyId)
    {
        if (!_registeredPropertyIds.Contains(propertyId))
            _registeredPropertyIds.Add(propertyId);
    }

    public virtual List<CustomPropertyId> CalbedexCustomPropertyIdsThatCanBeModifiedByThisCustomProperty()
    {
        return new List<CustomPropertyId>();
    }

    protected virtual void BeforeWardTriggerCustomPropertyUpdate(UploadPluginBase mgr, FilePluginBase propertyThatTriggerdEvent, PluginWeb_File pluginWebFile, object value)
    { }

    /// <summary>
    /// Compares both ids as long values and returns the first match, or null when the file is null
    /// or nothing matches.
    /// </summary>
    protected PluginWeb_Property FindProperty(PluginWeb_File properties)
    {
        if (properties is null)
            return null;

        var collection = properties.Properties;
        var prop = collection.Find(x => (long)x.PropertyDefinitionMasterID == (long)GetPropertyDefinitionId());
        return prop;
    }

    private bool IsCurrentFileType(PluginWeb_File file)
    {
        return GetAllowedAssetTypes().Contains(file.FileAssetType);
    }

    protected void NotifyDependents(UploadPluginBase mgr, PluginWeb_File file, object key)
    {

        // Returning here before the argument check means a null mgr is tolerated when nothing is
        // registered.
        if (_registeredPropertyIds.Count <= 0)
            return;

        ArgumentChecks.NotNull(mgr, StringPool.GetString(744370609), StringPool.GetString(744370596));
        foreach (FilePluginBase plugin in mgr.GetSettingsStore().FindPlugins(item => _registeredPropertyIds.Contains(item.GetPropertyDefinitionId())))
        {
            // This plugin's own id may be registered, and FindPlugins would then return it, so it
            // is skipped to avoid notifying itself.
            if (plugin == this)
                continue;

            Logger.LogDebug(GetPluginName() + " Receiving property changes from " + plugin.GetPluginName() + ".   File: " + file.NativeCadName, null);
            // Passes this plugin as the trigger, along with the file and the raw value, to the
            // receiving plugin's hook.
            plugin.BeforeWardTriggerCustomPropertyUpdate(mgr, this, file, key);

        }
    }

    public virtual IEnumerable<PluginWeb_File> GetDependentFiles(UploadPluginBase mgr, List<PluginWeb_File> files)
    {
        return Enumerable.Empty<PluginWeb_File>();
    }

    public virtual List<PluginWeb_File> GetFilesSupportingCustomProperty(List<PluginWeb_File> allFiles)
    {
        // GetAllowedAssetTypes is called again for every file tested.
        var pluginWebFiles = allFiles.Where(IsCurrentFileType).ToList();
        return pluginWebFiles;
    }

    public void UpdateProperties(UploadPluginBase mgr, List<PluginWeb_File> files)
    {
        // Each file gets a freshly created property with its own editable and required flags;
        // AddOrMergeProperty combines it with the file's existing list.
        files.ForEach(file =>
        {

            var propertyModel = CreateProperty();
            propertyModel.IsEditable = CheckEditable(mgr, file, out var reason);
            propertyModel.EditableReason = reason;
            propertyModel.IsRequired = IsRequiredFor(mgr?.GetSettingsStore()?.GetSupportedFileTypes(), file);
            PropertyExtensions.AddOrMergeProperty(file.Properties, propertyModel);
        });

    }

    public virtual bool ValidateRequired(PluginWeb_File file, PluginWeb_Property property, out string invalidMessage)
    {
        // Fails only when the property is required and GetRequiredValue gives null or ""; for
        // example, IsRequired true with a value of "" returns false with the message built from
        // the plugin name.
        if (property.IsRequired && string.IsNullOrEmpty(GetRequiredValue(file)))
        {
            invalidMessage = CommandFactory.Create(GetPluginName()).GetMessage();
            return false;
        }

        invalidMessage = string.Empty;
        return true;
    }
}
