/*
 * Abstract base for handlers that each manage one property definition on uploaded files.
 * Subclasses supply the definition id, asset types, validation, editability and required rules,
 * and the base class combines them. ProcessFileProperty finds the file's matching property and
 * runs the subclass validation. Only when validation passes does it refresh the editable and
 * required flags and pass the change on to registered dependent handlers. ApplyToAll seeds files
 * with empty properties carrying the same flags, and FilterFiles keeps files whose asset type the
 * handler accepts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calbedex.Plugins.Core.Upload.RPC.Models;

public abstract class FilePropertyHandler
{
    /// <summary>
    /// Read and written only through GetEnabled and SetEnabled; the base class never consults it
    /// itself.
    /// </summary>
    private bool fEnabled;

    public abstract string GetDisplayName();

    public abstract LongId GetPropertyDefinitionId();

    public abstract PropertyKind GetAssetKind();

    public abstract List<ViewKind> GetAssetTypes();

    public abstract int GetPriority();

    public abstract int ExpectedSmallestAmbit();

    public abstract bool SupportsEditing();

    public abstract PluginWeb_Property GetEmptyPropertyObject();

    public abstract void ProcessFiles(
        UploadPluginBase plugin,
        List<PluginWeb_File> aFiles);

    protected abstract bool ValidateFileProperty(
        UploadPluginBase plugin,
        PluginWeb_File file,
        PluginWeb_Property property,
        object modelObject,
        ref string message);

    public abstract bool CanProcess(
        UploadPluginBase plugin,
        List<PluginWeb_File> aFiles);

    public abstract string GetFileValue(PluginWeb_File file);

    public abstract bool IsRequired(UploadPluginBase plugin);

    public abstract bool CheckEditable(
        UploadPluginBase plugin,
        PluginWeb_File file,
        out string message);

    public abstract bool IsRequiredFor(List<PluginWeb_Folder> paths, PluginWeb_File file);

    /// <summary>
    /// Definition ids added by RegisterDefinition. PropagateChange notifies only those handlers
    /// whose own definition id appears here, and does nothing while the list is empty.
    /// </summary>
    private readonly List<LongId> fFamilyNameCache = new List<LongId>();
    protected FilePropertyHandler() { }

    public virtual bool ShouldSkip() => false;

    protected bool GetEnabled() => fEnabled;

    protected void SetEnabled(bool expression)
    {
        fEnabled = expression;
    }

    public virtual bool RequiresReload() => false;

    public virtual string GetDescription() => string.Empty;

    public bool ProcessFileProperty(UploadPluginBase plugin, PluginWeb_File file, object modelObject, ref string message)
    {
        PluginWeb_Property prop = FindPropertyFor(file);
        // A null file also lands here, because FindPropertyFor returns null for it; the message
        // then carries an empty file name, and validation is not attempted.
        if (prop == null)
        {
            message = ResourceStrings.LookupString(-337330567) + file?.NativeCadName + ResourceStrings.LookupString(-337315257) + GetDisplayName() + ResourceStrings.LookupString(-337315149);
            return false;
        }

        // On failure the property's flags stay untouched, no dependents are notified, and message
        // holds whatever the validation wrote.
        bool result = ValidateFileProperty(plugin, file, prop, modelObject, ref message);
        if (result)
        {
            prop.IsEditable = CheckEditable(plugin, file, out string editableReason);
            prop.EditableReason = editableReason;

            // If plugin or its upload state is null, IsRequiredFor receives null as the folder
            // list.
            prop.IsRequired = IsRequiredFor(plugin?.GetUploadState2()?.GetFolders(), file);

            // Runs after the flags are set, so notified handlers see the updated editable and
            // required values on this property.
            PropagateChange(plugin, file, modelObject);
        }

        return result;
    }

    // nothing to do here. inherited classes can change this behavior
    public virtual bool IsVisible() => true;

    // empty list by default. inherited classes can provide this
    public virtual List<Calbedex.Plugins.Core.Upload.Dialog.Properties.CustomPropertyId> GetCustomPropertyIds() => new List<Calbedex.Plugins.Core.Upload.Dialog.Properties.CustomPropertyId>();

    // nothing to do here. inherited classes can act
    protected virtual void NotifyDependent(UploadPluginBase plugin, FilePropertyHandler source, PluginWeb_File file, object modelObject) { }

    // nothing to do here. inherited classes can act
    public virtual void InitializeProperty(PluginWeb_File file, PluginWeb_Property forProp) { }

    /// <summary>
    /// The Contains check keeps ids unique, so registering the same id twice has no further effect.
    /// </summary>
    public void RegisterDefinition(LongId definitionId)
    {
        if (!fFamilyNameCache.Contains(definitionId))
            fFamilyNameCache.Add(definitionId);
    }

    public virtual List<PluginWeb_File> FilterFiles(List<PluginWeb_File> files)
    {
        // GetAssetTypes is called again for each file; a file is kept when its FileAssetType is in
        // that list.
        var eligible = files.Where(path => this.IncludeFileType(path))
            .ToList();

        return eligible;
    }

    public void ApplyToAll(UploadPluginBase plugin, List<PluginWeb_File> files)
    {
        files.ForEach(file =>
        {
            // Each file gets a fresh property object, which is then passed to
            // PropertyExtensions.AddOrMerge with the file's property list.
            PluginWeb_Property property = GetEmptyPropertyObject();

            property.IsEditable = CheckEditable(plugin, file, out var editableReason);
            property.EditableReason = editableReason;

            property.IsRequired = IsRequiredFor(plugin?.GetUploadState2()?.GetFolders(), file);

            PropertyExtensions.AddOrMerge(file.Properties, property);
        });
    }

    public virtual bool IsPropertyValueValid(PluginWeb_File file,
    PluginWeb_Property property, out string reason)
    {
        // Only a required property can fail, and only when GetFileValue returns null or empty; the
        // reason is the display name passed through the message catalog.
        if (property.IsRequired && string.IsNullOrEmpty(GetFileValue(file)))
        {
            reason = MessageCatalog.FromName(GetDisplayName()).Translate();
            return false;
        }

        reason = string.Empty;
        return true;
    }

    protected PluginWeb_Property FindPropertyFor(PluginWeb_File file)
    {
        if (file == null) return null;
        // Returns the first property whose definition id equals this handler's, or null when none
        // matches.
        return file.Properties.Find(MatchesDefinition);
    }

    protected void PropagateChange(
        UploadPluginBase plugin,
        PluginWeb_File file,
        object modelObject)
    {
        // This return precedes the null guard, so a null plugin is accepted while nothing is
        // registered.
        if (fFamilyNameCache.Count <= 0) return;

        ArgumentGuards.ThrowIfNull(plugin, ResourceStrings.LookupString(-337315181), ResourceStrings.LookupString(-337315194));

        // Example: handler A registers id 7 and handler B reports definition id 7; a successful
        // ProcessFileProperty on A then calls B.NotifyDependent with A as source.
        foreach (FilePropertyHandler other in plugin.GetUploadState2().FindHandlers(new Predicate<FilePropertyHandler>(IsRegistered)))
        {
            // Skips this handler when its own definition id is among the registered ones, so it
            // never notifies itself.
            if (other == this) continue;

            Logger.LogTrace(GetDisplayName() + ResourceStrings.LookupString(-337315133) + other.GetDisplayName() + ResourceStrings.LookupString(-337316563) + file.NativeCadName, null);

            other.NotifyDependent(plugin, this, file, modelObject);
        }
    }

    public virtual IEnumerable<PluginWeb_File> GetRelatedFiles(UploadPluginBase plugin, List<PluginWeb_File> files)
    {
        return Enumerable.Empty<PluginWeb_File>();
    }

    bool IncludeFileType(PluginWeb_File file)
    {
        return GetAssetTypes().Contains(file.FileAssetType);
    }
    bool MatchesDefinition(PluginWeb_Property p)
    {
        return (long)p.PropertyDefinitionMasterID == (long)GetPropertyDefinitionId();
    }
    bool IsRegistered(FilePropertyHandler p)
    {
        return fFamilyNameCache.Contains(p.GetPropertyDefinitionId());
    }
}
