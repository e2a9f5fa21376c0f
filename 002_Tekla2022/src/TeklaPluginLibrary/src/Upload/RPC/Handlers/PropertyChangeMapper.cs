/*
 * Translates property data between dictionaries keyed by prefixed strings and lists of
 * LongId/value pairs. PropertyExtensions.ParsePrefixed turns keys into ids, and ToPrefixedString
 * turns ids back into keys. The same pair of helpers also serves the key-set comparisons, the
 * validation of change batches, the flattening of changes per file Guid and the building of pairs
 * from plugin items. No state is kept between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Calbedex.Plugins.Core.Client.Shared.Models;
using Calbedex.Plugins.Core.Upload.Dialog.Properties;
using Calbedex.Plugins.Core.Upload.RPC.Models;
using FluentValidation.Results;

internal sealed class PropertyChangeMapper : IKeyValueConverter
{
    public List<KeyValueRpc_IdString> ToKeyValueList(Dictionary<string, string> values)
    {
        if (values != null && values.Count > 0)
        {
            var keyValueRpc_IdStrings = new List<KeyValueRpc_IdString>();
            foreach (var keyValuePair in values)
            {
                var propertyId = PropertyExtensions.ParsePrefixed(keyValuePair.Key);
                // FileName and Title are added directly, skipping the guard and the enum lookup
                // that other ids go through.
                if (propertyId.Equals(CustomPropertyId.FileName) || propertyId.Equals(CustomPropertyId.Title))
                {
                    keyValueRpc_IdStrings.Add(new KeyValueRpc_IdString(propertyId, keyValuePair.Value));
                    continue;
                }

                // A pair is added when the guard call returns true. Otherwise it is kept only if
                // its id, cast to int, equals some CustomPropertyId value, and any other pair is
                // left out.
                if (Guards.WarnIfFalse((long) propertyId > 0L,
                        string.Format(StringPool.GetString(744380107), MethodBase.GetCurrentMethod()?.Name,
                            propertyId)))
                {
                    keyValueRpc_IdStrings.Add(new KeyValueRpc_IdString(propertyId, keyValuePair.Value));
                }
                else if (Enum.GetValues(typeof(CustomPropertyId)).OfType<CustomPropertyId>()
                         .Select(knownId => (int) knownId).Contains((int) (long) propertyId))
                {
                    keyValueRpc_IdStrings.Add(new KeyValueRpc_IdString(propertyId, keyValuePair.Value));
                }
            }

            Logger.LogInfo(string.Format(StringPool.GetString(744380172), keyValueRpc_IdStrings.Count), null);
            return keyValueRpc_IdStrings;
        }

        // Null or empty input gives a new empty list and writes no log entry.
        return new List<KeyValueRpc_IdString>();
    }

    public bool TryValidate(List<PluginWeb_PropertyChanges> changes,
        out List<ValidationResult> results)
    {
        var propertyValidator = new ChangeValidator();
        results = ValidatorExtensions.ValidateEach(propertyValidator, changes);
        // results is always assigned, and true is returned only when AnyInvalid finds no invalid
        // result.
        return !ValidatorExtensions.AnyInvalid(results);
    }

    public Dictionary<string, string> ToDictionary(List<KeyValueRpc_IdString> items)
    {
        var dictionary = new Dictionary<string, string>();
        foreach (var keyValueRpc_IdString in items)
        {
            var key = PropertyExtensions.ToPrefixedString(keyValueRpc_IdString.Key);
            var str = keyValueRpc_IdString.Value;
            string overrideValue;
            // For id -1 the value is always replaced by a fixed pooled string.
            if (TryGetOverrideValue(keyValueRpc_IdString.Key, out overrideValue))
                str = overrideValue;
            // Items whose ids map to the same prefixed key do not throw as Add would. The later
            // value wins, and a fatal log entry names the key.
            if (dictionary.ContainsKey(key))
            {
                dictionary[key] = str;
                Logger.LogFatal(StringPool.GetString(744380193) + key + StringPool.GetString(744380275), null);
            }
            else
            {
                dictionary.Add(key, str);
            }
        }

        return dictionary;
    }

    public List<LongId> GetRemovedIds(
        Dictionary<string, string> current, Dictionary<string, string> previous)
    {
        // Yields ids of keys present in current but not in previous, dropping any that parse to
        // -1. For current {a, b} and previous {b}, only a's id is returned.
        return current.Keys.Except(previous.Keys).Select(key => PropertyExtensions.ParsePrefixed(key))
            .Where(id => (long) id != -1L).ToList();
    }

    public List<PropertyValueForFile> ToPropertyValuesForFile(
        List<PluginWeb_PropertyChanges> changes)
    {
        var forFileList = new List<PropertyValueForFile>();
        foreach (var pluginWebPropertyChanges in changes)
        {
            var guid = pluginWebPropertyChanges.Guid;
            foreach (var change in pluginWebPropertyChanges.Changes)
                forFileList.Add(new PropertyValueForFile(guid, change));
        }

        return forFileList;
    }

    public bool AreEqual(Dictionary<string, string> current,
        Dictionary<string, string> dictionary)
    {
        // Returns true when the dictionaries differ, and false only when the counts match and
        // every key maps to an equal value.
        if (current.Count != dictionary.Count)
            return true;
        foreach (var keyValuePair in current)
        {
            string str;
            if (!dictionary.TryGetValue(keyValuePair.Key, out str) || str != keyValuePair.Value)
                return true;
        }

        return false;
    }

    public List<LongId> GetChangedIds(
        Dictionary<string, string> current, Dictionary<string, string> previous)
    {
        // Takes all current keys, then keys found only in previous, without a -1 filter. Current
        // {a, b} and previous {b, c} give ids for a, b and c.
        return current.Keys.Concat(previous.Keys.Except(current.Keys)).Select(
            key => PropertyExtensions.ParsePrefixed(key)).ToList();
    }

    public List<KeyValueRpc_IdString> ToKeyValueListFromItems(List<FilePluginBase> items)
    {
        var customAttributeList = new List<KeyValueRpc_IdString>();
        foreach (var plugin in items.FindAll(item => IsSupportedPlugin(item)))
            customAttributeList.Add(new KeyValueRpc_IdString(plugin.GetId(), plugin.GetPluginName()));
        return customAttributeList;
    }

    private static bool IsSupportedPlugin(FilePluginBase plugin)
    {
        if (plugin == null || !PropertyExtensions.HasPositiveId(plugin))
            return false;

        // Only the Text, List and Date types are supported. Null plugins and plugins failing
        // HasPositiveId are rejected first.
        switch (plugin.GetFileTypeInfo())
        {
            case PropertyType.Text:
            case PropertyType.List:
            case PropertyType.Date:
                return true;
            default:
                return false;
        }
    }

    private static bool TryGetOverrideValue(LongId id, out string value)
    {
        if ((long) id == -1L)
        {
            value = StringPool.GetString(744380324);
            return true;
        }

        value = string.Empty;
        return false;
    }

    public static List<KeyValueRpc_IdString> GetDefaultProperties()
    {
        // The first four variants get the fixed ids -2 through -5. Fewer than four variants makes
        // the list indexer throw ArgumentOutOfRangeException.
        var stringList = SearchVariantBuilder.BuildPairVariants(
            StringPool.GetString(744380371), StringPool.GetString(744394260)).ToList();
        return new List<KeyValueRpc_IdString>
        {
            new KeyValueRpc_IdString((LongId) (-2L), stringList[0]),
            new KeyValueRpc_IdString((LongId) (-3L), stringList[1]),
            new KeyValueRpc_IdString((LongId) (-4L), stringList[2]),
            new KeyValueRpc_IdString((LongId) (-5L), stringList[3])
        };
    }
}
