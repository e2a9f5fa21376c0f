/*
 * Builds the plugin's drawing request and serves the discipline and sub-discipline mapping data
 * behind its command set. Selections come from the plugin's settings store and discipline names
 * from its cache. Each key/value list pairs one of two fixed ids, the text property or the
 * sub-discipline, with a chosen name, a constant value or a pooled placeholder string.
 * SaveDisciplineSelection commits the selection, then writes a value for every drawing file under
 * each of the two ids and reloads the files. ValidateChanges first checks that keys holding the
 * placeholder were not left blank, and only then runs the per-change validator.
 */
using Calbedex.Plugins.Core.Client.Shared.Models;
using Calbedex.Plugins.Core.Components;
using Calbedex.Plugins.Core.Upload.RPC.Commands;
using Calbedex.Plugins.Core.Upload.RPC.Models;
using FluentValidation.Results;
using System;
using System.Collections.Generic;
using System.Linq;

internal sealed class PluginUploadController : IInfoProvider
{
    /// <summary>
    /// Every member except the static GetDisciplineKeys reaches the settings store, the cache, the
    /// handle, the session id and the file-writing calls through this plugin.
    /// </summary>
    private readonly UploadPluginBase _plugin;

    private readonly UploadTracker _uploadTracker;

    public PluginUploadController(UploadPluginBase plugin)
    {
        _plugin = plugin;
        _uploadTracker = new UploadTracker();
    }

    public DrawingRequest GetInfo()
    {
        DrawingRequest info = new DrawingRequest();
        info.SetLabel(StringPool.GetString(744379966));
        info.SetRows(1000);
        info.SetDepth(1200);
        info.SetColumns(500);
        info.SetLevel(600);
        info.SetHandle(_plugin.GetHandle());
        // Session id plus a pooled suffix; this is later joined with a second pooled segment.
        string baseAddress = _plugin.GetSessionId() + StringPool.GetString(744420579);
        List<ServiceCommands> commands = new List<ServiceCommands>();
        commands.Add(new DisciplineMappingServiceCommands(this));
        // new Uri(string) throws UriFormatException if the joined text is not a valid absolute
        // URI, so GetInfo fails instead of returning a request.
        info.SetDescription(new Uri(string.Join(StringPool.GetString(744416573), baseAddress, StringPool.GetString(744379942))).ToString());
        info.SetItems(commands);
        // The list is handed to SetItems before the plugin adds its own commands, so those
        // additions appear in the request only if CollectItems edits this same list; if it assigns
        // a new list through ref, the request keeps the old one.
        _plugin.CollectItems(ref commands);
        return info;
    }

    public PluginWeb_DisciplineSelection GetDisciplineSelection()
    {
        return _plugin.GetSettingsStore().DisciplineSetting.GetValue();
    }

    public List<PluginWeb_File> GetDrawingFiles()
    {
        FileCollection files = _plugin.GetSettingsStore();
        return files.FindAll(file => file.IsDrawing());
    }

    /// <summary>
    /// The order is fixed: the text-property id first, then the sub-discipline id. These are the
    /// same two keys that the value lists and ApplyMapping use.
    /// </summary>
    public static List<KeyValueRpc_IdString> GetDisciplineKeys()
    {
        return new List<KeyValueRpc_IdString>
        {
            new KeyValueRpc_IdString((LongId)TextPropertyHandler.TextPropertyId, TextPropertyHandler.GetPropertyName()),
            new KeyValueRpc_IdString((LongId)SubDisciplineConstants.SubDisciplineId, SubDisciplineConstants.GetSubDisciplineName())
        };
    }

    public List<KeyValueRpc_IdString> GetSubDisciplineKeys()
    {
        List<KeyValueRpc_IdString> result = new List<KeyValueRpc_IdString>();
        // Id -1 carries the same pooled string that GetDisciplineValues uses for constant
        // selections and that AreValuesPresent treats as undefined.
        result.Add(new KeyValueRpc_IdString((LongId)(-1L), StringPool.GetString(744379923)));
        List<string> names = _plugin.GetCache().GetDisciplineNames();
        // Ids count down from the start id: with a start of 10 and names A, B and C, the ids are
        // 10, 9 and 8.
        int id = DisciplineService.GetStartId();
        foreach (string name in names)
        {
            result.Add(new KeyValueRpc_IdString((LongId)(long)id, name));
            id--;
        }
        return result;
    }

    /// <summary>
    /// For each key, a non-empty chosen name wins. If the name is empty and the constant flag is
    /// set, the placeholder is returned instead; otherwise the key is left out. A null selection
    /// gives an empty list.
    /// </summary>
    public List<KeyValueRpc_IdString> GetDisciplineValues()
    {
        List<KeyValueRpc_IdString> result = new List<KeyValueRpc_IdString>();
        PluginWeb_DisciplineSelection selection = GetDisciplineSelection();
        if (selection != null)
        {
            if (!string.IsNullOrEmpty(selection.Discipline))
            {
                result.Add(new KeyValueRpc_IdString((LongId)TextPropertyHandler.TextPropertyId, selection.Discipline));
            }
            else if (selection.ConstantDiscipline)
            {
                result.Add(new KeyValueRpc_IdString((LongId)TextPropertyHandler.TextPropertyId, StringPool.GetString(744379923)));
            }
            if (!string.IsNullOrEmpty(selection.SubDiscipline))
            {
                result.Add(new KeyValueRpc_IdString((LongId)SubDisciplineConstants.SubDisciplineId, selection.SubDiscipline));
            }
            else if (selection.ConstantSubDiscipline)
            {
                result.Add(new KeyValueRpc_IdString((LongId)SubDisciplineConstants.SubDisciplineId, StringPool.GetString(744379923)));
            }
        }
        return result;
    }

    /// <summary>
    /// A key appears whenever its constant flag is set, even when its value is null, because null
    /// is turned into an empty string.
    /// </summary>
    public List<KeyValueRpc_IdString> GetConstantDisciplineValues()
    {
        List<KeyValueRpc_IdString> result = new List<KeyValueRpc_IdString>();
        PluginWeb_DisciplineSelection selection = GetDisciplineSelection();
        if (selection != null)
        {
            if (selection.ConstantDiscipline)
            {
                result.Add(new KeyValueRpc_IdString((LongId)TextPropertyHandler.TextPropertyId, selection.ConstantValueDiscipline ?? string.Empty));
            }
            if (selection.ConstantSubDiscipline)
            {
                result.Add(new KeyValueRpc_IdString((LongId)SubDisciplineConstants.SubDisciplineId, selection.ConstantValueSubDiscipline ?? string.Empty));
            }
        }
        return result;
    }

    /// <summary>
    /// The presence check comes first. If it fails, a hint message box is shown and false is
    /// returned without running the validators. The message is set only on that path.
    /// </summary>
    private bool ValidateChanges(List<PluginWeb_PropertyChanges> changes, List<KeyValueRpc_IdString> values, out string message)
    {
        message = string.Empty;
        MessageButton button;
        if (!AreValuesPresent(changes, values))
        {
            message = StringPool.GetString(744380064);
            button = MessageButton.SecondaryButton;
            button.SetHint(CommandFactory.MissingValueMessage.GetText());
            MessageBoxService.ShowMessageBox(button);
            return false;
        }
        // Each change is checked by its own PropertyChangeValidator. Any invalid result is
        // reported through the primary button.
        List<ValidationResult> results = ValidatorExtensions.ValidateEach(new PropertyChangeValidator(), changes);
        bool valid = !ValidatorExtensions.AnyInvalid(results);
        if (!valid)
        {
            ValidationFormatter.Report(results, MessageButton.PrimaryButton);
        }
        return valid;
    }

    /// <summary>
    /// Each drawing file gets the constant value when it is non-null, even if empty; otherwise it
    /// gets its cache mapping, or an empty string. With no constant, a map {g1: Arch} and drawings
    /// g1 and g2, g1 gets Arch and g2 gets an empty string. Files are added one at a time, and
    /// properties are saved once per key after the loop.
    /// </summary>
    private void ApplyMapping(string discipline, int key, string constantValue, bool apply)
    {
        IEnumerable<string> drawingGuids = _plugin.GetSettingsStore().Files
            .Where(file => file.IsDrawing())
            .Select(file => file.NativeFileGuid);
        Dictionary<string, string> mapping = _plugin.GetCache().GetFileDisciplineMap(discipline);
        foreach (string guid in drawingGuids)
        {
            string value = string.Empty;
            if (constantValue != null)
            {
                value = constantValue;
            }
            else
            {
                string mapped;
                if (mapping.TryGetValue(guid, out mapped))
                {
                    value = mapped;
                }
            }
            _plugin.AddFiles(new List<string>
            {
                guid
            }, (LongId)(long)key, value, apply);
        }
        _plugin.SaveProperties((LongId)(long)key);
    }

    public bool SaveDisciplineSelection()
    {
        if (_plugin == null)
        {
            return false;
        }
        // The setting is committed first; both ApplyMapping calls then read its value.
        _plugin.GetSettingsStore().DisciplineSetting.Commit();
        // The constant value is passed only when its flag is set. Passing null makes ApplyMapping
        // fall back to the cache map for this discipline.
        ApplyMapping(_plugin.GetSettingsStore().DisciplineSetting.GetValue().Discipline, TextPropertyHandler.TextPropertyId, _plugin.GetSettingsStore().DisciplineSetting.GetValue().ConstantDiscipline ? _plugin.GetSettingsStore().DisciplineSetting.GetValue().ConstantValueDiscipline : null, true);
        ApplyMapping(_plugin.GetSettingsStore().DisciplineSetting.GetValue().SubDiscipline, SubDisciplineConstants.SubDisciplineId, _plugin.GetSettingsStore().DisciplineSetting.GetValue().ConstantSubDiscipline ? _plugin.GetSettingsStore().DisciplineSetting.GetValue().ConstantValueSubDiscipline : null, true);
        // Files are reloaded only after both keys have been written and saved.
        _plugin.ReloadFiles();
        return true;
    }

    /// <summary>
    /// Returns false only when a placeholder-valued key appears in the first change set with a
    /// value that converts to an empty string. Convert.ToString gives an empty string for null. A
    /// placeholder key that is missing from the changes passes, and null or empty changes always
    /// pass.
    /// </summary>
    private bool AreValuesPresent(List<PluginWeb_PropertyChanges> changes, List<KeyValueRpc_IdString> values)
    {
        if (changes == null || changes.Count <= 0)
        {
            return true;
        }
        List<KeyValueRpc_IdString> undefined = values.FindAll(value => value.Value == StringPool.GetString(744379923));
        if (undefined.Count <= 0)
        {
            return true;
        }
        foreach (LongId key in undefined.Select(value => value.Key))
        {
            KeyValueRpc_IdObject change = changes[0].Changes.Find(item => (long)item.Key == (long)key);
            if (change != null && string.IsNullOrEmpty(Convert.ToString(change.Value)))
            {
                return false;
            }
        }
        return true;
    }
}
