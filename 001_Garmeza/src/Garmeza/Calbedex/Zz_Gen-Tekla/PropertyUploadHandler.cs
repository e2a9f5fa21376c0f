/*
 * Answers a web upload page's requests for structure, mapping choices, category choices and
 * per-file property values, all read from the plug-in's upload state and session gateway.
 * ApplyPropertyChanges compares settings snapshots taken before and after committing parsed
 * values, then reprocesses files only for the keys that changed. SaveProperties validates the
 * incoming changes and, when not blocked, converts them and rejects any it cannot resolve. It then
 * replaces the key mapping and merges the values file by file. Both paths finish by refreshing the
 * plug-in's files.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Calbedex.Plugins.Core.Upload.RPC.Models;
using Calbedex.Plugins.Core.Client.Shared.Models;
using FluentValidation.Results;
using static TalbeZa.Core.SharedCommands.MessageBoxCommands;

/// <summary>
/// Keeps no upload data of its own; each call reads or writes the plug-in's upload state, with the
/// converter doing the translation between settings, lists and changes.
/// </summary>
internal sealed class PropertyUploadHandler : IStructureProvider {
    private readonly UploadPluginBase plugin;
    private readonly PropertyConverter converter;
    public PropertyUploadHandler(UploadPluginBase plugin) {
        this.plugin = plugin;
        this.converter = new PropertyConverter();
    }

    public ImportOptions GetStructure() {
        var options = new ImportOptions();
        string baseAddress;
        options.SetName("PluginWebDataContext");
        options.SetIndex(1000);
        options.SetLevel(1200);
        options.SetOffset(500);
        options.SetPriority(600);
        options.SetHandle(this.plugin.GetHandle());
        baseAddress = this.plugin.GetDisplayName() + ResourceStrings.LookupString(-337363007);
        // Passing the joined text through Uri throws unless it forms an absolute URI, and stores
        // the normalized form as the code.
        options.SetCode(new Uri(string.Join("", new string[] {
            baseAddress,
            "/PRS"
        })).ToString());
        var services = new List<ServiceCommands>();
        services.Add(new Calbedex.Plugins.Core.Upload.RPC.Commands.PropertyMappingServiceCommands(this));
        options.SetItems(services);
        // The plug-in gets the same service list by reference after it has already been set on the
        // options.
        this.plugin.CollectServices(ref services);
        return options;
    }
    public List<PluginWeb_File> GetWebFiles() {
        return this.plugin.GetUploadState2().Files;
    }
    /// <summary>
    /// Gives one entry per file property handler. When the editable check passes, that is all.
    /// Otherwise -991 is appended only with overwrite-existing set, and -987 always. For example,
    /// three handlers, not editable, overwrite on gives five entries ending -991, -987.
    /// </summary>
    public List<KeyValueRpc_IdString> GetMappingOptions() {
        List<FilePropertyHandler> propIds = this.plugin.GetUploadState2().GetHandlers();
        List<KeyValueRpc_IdString> keyValueRpc_IdStrings = this.converter.ToKeyValueFromItems(propIds);
        if (this.plugin.ValidateItem(ApplicationComponentBehaviourFlags.Editable))
            return keyValueRpc_IdStrings;
        if (this.plugin.GetOptions().GetOverwriteExisting())
            keyValueRpc_IdStrings.Add(new KeyValueRpc_IdString((LongId)(-991L), MessageCatalog.DrawingNumberOption.ToDisplayText()));
        keyValueRpc_IdStrings.Add(new KeyValueRpc_IdString((LongId)(-987L), MessageCatalog.DrawingTitleOption.ToDisplayText()));
        return keyValueRpc_IdStrings;
    }
    /// <summary>
    /// Starts empty when editable and from the converter's defaults otherwise. A locked option
    /// stops there. Otherwise each gateway key gets an id counting down from the start index, so
    /// with a start of 5, keys A and B become 5 and 4.
    /// </summary>
    public List<KeyValueRpc_IdString> GetCategoryOptions() {
        var values = new List<KeyValueRpc_IdString>();
        if (!this.plugin.ValidateItem(ApplicationComponentBehaviourFlags.Editable))
            values = PropertyConverter.DefaultKeyValues();
        if (this.plugin.GetOptions().GetIsLocked())
            return values;
        var currentId = DisciplineHelper.GetStartIndex();
        foreach (string propName in this.plugin.GetUploadSession().GetGateway().GetKeys()) {
            values.Add(new KeyValueRpc_IdString((LongId)currentId, propName));
            currentId--;
        }
        return values;
    }
    /// <summary>
    /// Returns false, touching no files, when there is no plug-in or when committing parsed values
    /// left the settings unchanged.
    /// </summary>
    public bool ApplyPropertyChanges() {
        if (this.plugin == null)
            return false;

        // The snapshot must be taken before the commit, or the comparison below would see no
        // difference.
        var previousMapping = this.plugin.GetUploadState2().UploadSettings.CloneSettings();
        this.plugin.GetUploadState2().UploadSettings.CommitParsedValues();
        var currentMapping = this.plugin.GetUploadState2().UploadSettings.CloneSettings();
        if (!this.converter.HasChanged(previousMapping, currentMapping)) {
            Logger.LogDebug(ResourceStrings.LookupString(-337338584), null);
            return false;
        }

        List<LongId> changedKeys = this.converter.GetChangedKeys(previousMapping, currentMapping);
        foreach (LongId changedKey in changedKeys)
        {
            LongId key = changedKey;
            FilePropertyHandler handler = this.plugin.GetUploadState2().FindHandler(h => (long)h.GetPropertyDefinitionId() == (long)key);
            if (handler == null) {
                Logger.LogDebug(string.Format(ResourceStrings.LookupString(-337338539), key), null);
                continue;
            }
            // A positive key lets its handler process all files at once. -991 and -987 are applied
            // file by file. Any other non-positive key with a handler gets no processing, yet it
            // is still marked editable below.
            if ((long)key > 0L) {
                handler.ProcessFiles(this.plugin, this.plugin.GetUploadState2().Files);
            }
            else if ((long)key == -991L || (long)key == -987L) {
                foreach (var file in this.plugin.GetUploadState2().Files) {
                    string boxName = string.Empty;
                    string unsuccessfulReason = string.Empty;
                    bool succeeded = false;
                    if ((long)key == -991L) {
                        var box = file.BoxData;
                        // Files without box data are skipped for -991 without a log entry.
                        if (box == null)
                            continue;
                        boxName = box.BoxName;
                        succeeded = handler.ProcessFileProperty(this.plugin, file, box.BoxName, ref unsuccessfulReason);
                    }
                    else if ((long)key == -987L) {
                        // Uses the first record owned by this file. With no match the value is
                        // null and is still handed to the handler.
                        var matchingFile = System.Linq.Enumerable.FirstOrDefault(this.plugin.GetUploadState2().GetRecords(), f => f.GetOwner() == file.NativeFileGuid);
                        boxName = matchingFile?.GetAuthor();
                        succeeded = handler.ProcessFileProperty(this.plugin, file, boxName, ref unsuccessfulReason);
                    }
                    // A failure is only logged and does not change the method's result.
                    if (!succeeded)
                        Logger.LogDebug("Failed to set " + handler.GetDisplayName() + " on file " + file.NativeCadName + " with box name " + boxName + " because: " + unsuccessfulReason, null);
                }
            }
        }
        // Every changed key is marked editable, including keys whose handler was not found.
        this.plugin.SetPropertyEditable(changedKeys, true);
        this.plugin.RefreshFiles();
        Logger.LogDebug("File scan completed, model saved.", null);
        return true;
    }
    public List<KeyValueRpc_IdString> GetStoredMappings() {
        Dictionary<string, string> mapping = this.plugin.GetUploadState2().UploadSettings.CloneSettings();
        return this.converter.ToKeyValueList(mapping);
    }
    // The value of a property on each file: a plug-in property through its handler, a property of the model
    // (one of the names that the model's data offers) from that data.
    public List<KeyValueStringString> GetPropertyValuesOnFiles(List<string> fileGuids, string propertyName, LongId propertyId) {
        var values = new List<KeyValueStringString>();
        // The handler lookup happens once for the whole call. A null file list yields an empty
        // result, and a null value becomes an empty string.
        bool isPluginProperty = this.plugin.GetUploadState2().FindHandler(h => (long)h.GetPropertyDefinitionId() == (long)propertyId) != null;
        foreach (string fileGuid in fileGuids ?? new List<string>()) {
            string value = isPluginProperty
                ? this.plugin.GetPropertyValue(fileGuid, propertyId)
                : this.plugin.GetUploadSession().GetGateway().GetValue(propertyName, fileGuid);
            values.Add(new KeyValueStringString(fileGuid, value ?? string.Empty));
        }
        return values;
    }
    public List<KeyValueRpc_IdString> GetEmptyOptions() {
        return new List<KeyValueRpc_IdString>();
    }
    /// <summary>
    /// Order matters. Validation failure and unresolved values both return false before the key
    /// mapping is touched. Only after both pass are the mapping replaced, the values merged and the
    /// files refreshed.
    /// </summary>
    public bool SaveProperties(List<PluginWeb_PropertyChanges> changes, List<KeyValueRpc_IdString> keyMappings, int index) {
        List<ValidationResult> vrs;
        if (!this.converter.Validate(changes, out vrs)) {
            ValidationReporter.ReportResult(vrs, MessageBoxOptions.PrimaryBox);
            Logger.LogError("One of the provided property changes failed validity checkings.", null);
            return false;
        }
        if (!PluginProvider.IsBlocked()) {
            // Besides collecting unresolved ids, this rewrites date and list values in place, so
            // when the provider is blocked the merge receives the values unconverted.
            var unresolvedIds = this.GetUnresolvedKeys(ref changes, this.plugin.GetUploadState2().GetPropertyEntries()).ToList();
            if (unresolvedIds.Count != 0) {
                // Only ids with a matching handler contribute a name to the warning.
                var disallowedPropNames = string.Join(", ", this.plugin.GetUploadState2().GetHandlers().Where(x => unresolvedIds.Contains(x.GetPropertyDefinitionId())).Select(x => x.GetDisplayName()));
                var btn = new MessageBoxButtonSpec() {
                    ButtonType2 = ButtonType2.Cancel,
                    Text = MessageCatalog.DismissButton.ToDisplayText(),
                    Callback = () => { return; }
                };
                MessageBoxHelper.ShowMessage(MessageCatalog.PropertiesCannotBeChanged.ToDisplayText(), disallowedPropNames, TalbeZa.Core.SharedCommands.MessageBoxCommands.MessageBoxIcon.Warning, () => { }, new MessageBoxButtonSpec[] { btn });
                return false;
            }
        }
        // The new key mapping is stored before values are merged, so the merge runs against the
        // new mapping.
        var alist = this.ApplyKeyMapping(ref keyMappings);
        bool save = true;
        // save is always true here.
        SystemHelpers.Measure(() => this.MergePropertyChanges(ref changes, save), ResourceStrings.LookupString(-337338796));
        // Only keys dropped from the mapping are made editable and given values.
        if (alist.Count > 0) {
            this.plugin.SetPropertyEditable(alist, save);
            this.plugin.SetPropertyValues(alist, save);
        }
        this.plugin.RefreshFiles();
        return true;
    }
    // A date from the web page (text, or a date already) as the date the property takes; null when it can't be read.
    private static object ParseDate(object value) {
        if (value is DateTime)
            return value;
        DateTime date;
        // Any value that is not a string becomes null through the cast, and TryParse fails on
        // null, so the result is null. RoundtripKind keeps the Kind that an ISO text with Z or an
        // offset states.
        return DateTime.TryParse(value as string, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.RoundtripKind, out date) ? date : null;
    }
    /// <summary>
    /// Each distinct property id is looked up once, and misses are cached as null, so unknown
    /// properties are skipped and never reported. A list value is swapped for the key of the option
    /// whose text matches: with options 1 "Steel" and 2 "Concrete", "Concrete" becomes 2, while
    /// "Wood" becomes null and its key is reported. Other kinds are reported only when their value
    /// is already null.
    /// </summary>
    private HashSet<LongId> GetUnresolvedKeys(ref List<PluginWeb_PropertyChanges> changes, List<IProjectEntry> entries) {
        var unresolved = new HashSet<LongId>();
        var entryCache = new Dictionary<string, IProjectEntry>();
        foreach (var change in changes) {
            foreach (var item in change.Changes.Where(p => !string.IsNullOrWhiteSpace(p.ToString()))) {
                string propId = item.Key.ToString();
                IProjectEntry prop;
                if (!entryCache.TryGetValue(propId, out prop)) {
                    prop = entries.FirstOrDefault(p => p.GetContext().ToString() == propId);
                    entryCache[propId] = prop;
                }
                if (prop != null) {
                    if (prop.GetEntryOptions() == PropertyKind.Date)
                        item.Value = ParseDate(item.Value);
                    else if (prop.GetEntryOptions() == PropertyKind.List) {
                        var val = item.Value as string;
                        item.Value = prop.GetEntryProperties().FirstOrDefault(v => v.Value == val)?.Key;
                    }
                    if (item.Value == null)
                        unresolved.Add(item.Key);
                }
            }
        }
        return unresolved;
    }

    /// <summary>
    /// Removed keys are computed from the current settings before RestoreSettings overwrites them;
    /// reversing the order would compare the new mapping with itself.
    /// </summary>
    private List<LongId> ApplyKeyMapping(ref List<KeyValueRpc_IdString> keyMappings) {
        var value = this.plugin.GetUploadState2().UploadSettings.CloneSettings();
        Dictionary<string, string> keyValues = this.converter.ToDictionary(keyMappings);
        List<LongId> alist = this.converter.GetRemovedKeys(value, keyValues);
        this.plugin.GetUploadState2().UploadSettings.RestoreSettings(keyValues);
        Logger.LogDebug("Accepted key mapping: " + string.Join<LongId>(", ", alist), null);
        return alist;
    }
    private void MergePropertyChanges(ref List<PluginWeb_PropertyChanges> changes, bool save) {
        string empty = string.Empty;
        // A null or empty change list leaves every file untouched.
        if (changes == null || changes.Count <= 0)
            return;
        List<PropertyValueForFile> flatPropertyValuesForFiles = this.converter.ToPropertyValues(changes);
        foreach (var propertyValueForFile in flatPropertyValuesForFiles) {
            if (this.plugin.Start(propertyValueForFile.FileGuid, propertyValueForFile.KeyValueRPC_IDObject.Key, propertyValueForFile.KeyValueRPC_IDObject.Value, save))
                continue;
            // Logs once per run of consecutive values for the same file; a file that reappears
            // after another file is logged again.
            if (empty != propertyValueForFile.FileGuid) {
                empty = propertyValueForFile.FileGuid;
                Logger.LogDebug("File not saved to DB " + propertyValueForFile.FileGuid + ", possibly saved as text file.", null);
            }
        }
    }
}
