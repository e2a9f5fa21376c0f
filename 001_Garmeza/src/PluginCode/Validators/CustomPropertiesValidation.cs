/*
 * Converts custom file properties between string-keyed dictionaries and id-keyed RPC pairs, and
 * compares two property dictionaries for differences. Keys are turned into LongId values by
 * PropertyExtensions.ParseKey and turned back into strings by FormatKey. ToKeyValueList filters
 * outgoing pairs by id, and ToDictionary rebuilds a dictionary from responses, letting later
 * duplicates win. The remaining methods validate change sets, flatten them per file, filter
 * property handlers by kind and build a fixed default list with negative ids.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Calbedex.Plugins.Core.Client.Shared.Models;
using Calbedex.Plugins.Core.Upload.Dialog.Properties;
using Calbedex.Plugins.Core.Upload.RPC.Models;
using FluentValidation.Results;


internal sealed class PropertyConverter : IPropertyConverter
{
    public List<KeyValueRpc_IdString> ToKeyValueList(
        Dictionary<string, string> _CustomProperties
    )
    {
        // A null dictionary and an empty one both produce an empty list.
        if (false == (_CustomProperties?.Count is > 0))
        {
            return new List<KeyValueRpc_IdString>();
        }

        var toRet = new List<KeyValueRpc_IdString>();
        foreach (var keyValuePair in _CustomProperties!)
        {
            // An entry is kept when its id is FileName or Title, when the guard accepts a positive
            // id, or when the id matches a CustomPropertyId value; entries matching none of these
            // are dropped without notice.
            LongId propId = PropertyExtensions.ParseKey(keyValuePair.Key);
            
            if (propId.Equals(CustomPropertyId.FileName) || propId.Equals(CustomPropertyId.Title))
            {
                toRet.Add(
                    new KeyValueRpc_IdString(
                        propId,
                        keyValuePair.Value!
                    )
                );
            }
            else if (Guards.WarnUnlessTrue((long)propId > 0L,
                         string.Format(
                             "{0} found an invalid property prop id. Invalid value was: {1}",
                             MethodBase.GetCurrentMethod()?.Name,
                             propId
                         )
                     ))
            {
                toRet.Add(
                    new KeyValueRpc_IdString(
                        propId,
                        keyValuePair.Value!
                    )
                );
            }
            else if (
                Enum
                    .GetValues(typeof(CustomPropertyId))
                    .OfType<CustomPropertyId>()
                    .Select((CustomPropertyId e) => (int)e)
                    .Contains((int)(long)propId)
            )
            {
                toRet.Add(
                    new KeyValueRpc_IdString(
                        propId,
                        keyValuePair.Value
                    )
                );
            }
        }

        Logger.LogDebug(
            string.Format("Sending Custom Properties With keyValuePairs. Count was: {0}", toRet.Count),
            null
        );
        return toRet;
    }

    public bool Validate(
        List<PluginWeb_PropertyChanges> _PluginPropertyChanges,
        out List<ValidationResult> _validationResults
    )
    {
        var pluginWebPropertyChangesValidator = new PropertyChangesValidator();
        // Each change set is validated separately, and the per-item results go back to the caller
        // through the out list, even when the method returns false.
        _validationResults = ValidationExtensions.ValidateEach(pluginWebPropertyChangesValidator, _PluginPropertyChanges);

        return !ValidationExtensions.HasFailures(_validationResults);
    }

    public Dictionary<string, string> ToDictionary(
        List<KeyValueRpc_IdString> responses
    )
    {
        const string _CONF_ = $"{nameof(ToDictionary)}" +
                              $"This property was sent more than once. Overwriting old value.";

        var LegacyKeyValuePairs = new Dictionary<string, string>();

        foreach (var x in responses)
        {
            var keyStr = PropertyExtensions.FormatKey(x.Key);

            var _value = x.Value;

            // An id of -1 has its value replaced by "title"; any other id keeps the value from the
            // response.
            if (MapCustomPropertyIdToStrings(x.Key, out var mapValue))
            {
                _value = mapValue;
            }

            // When a key repeats, the last value wins and a fatal log entry records the key.
            if (LegacyKeyValuePairs.ContainsKey(keyStr))
            {
                LegacyKeyValuePairs[keyStr] = _value;
                Logger.LogFatal(_CONF_ + " Prop id: " + keyStr, null);
            }
            else
            {
                LegacyKeyValuePairs.Add(keyStr, _value);
            }
        }

        return LegacyKeyValuePairs;
    }

    public List<LongId> GetRemovedKeys(
        Dictionary<string, string> oldCustomProps,
        Dictionary<string, string> newCustomProps
    )
    {
        // These are the keys present in the old dictionary but absent from the new one. For
        // example, old {a, b} and new {b} gives only a.
        List<string> ExceptedProps = oldCustomProps
            .Keys
            .Except(newCustomProps.Keys).ToList();

        return ExceptedProps
            .Select((string val) => PropertyExtensions.ParseKey(val))
            .Where((LongId id) => (long)id != -1L)
            .ToList();
    }

    public List<PropertyValueForFile> ToPropertyValues(
        List<PluginWeb_PropertyChanges> _PluginPropertyChanges
    )
    {
        var toReturnPropertyValueForFiles = new List<PropertyValueForFile>();

        // Flattens the changes into one entry per change, each tagged with its file's Guid,
        // keeping the input order.
        foreach (var __pluginWeb_PropertyChanges in _PluginPropertyChanges)
        {
            var guid = __pluginWeb_PropertyChanges.Guid;

            foreach (var keyValueRpcIdObject in __pluginWeb_PropertyChanges.Changes)
            {
                toReturnPropertyValueForFiles.Add(
                    new PropertyValueForFile(
                        guid,
                        keyValueRpcIdObject
                    ));
            }
        }

        return toReturnPropertyValueForFiles;
    }

    public bool HasChanged(
        Dictionary<string, string> _OldCustomProperties,
        Dictionary<string, string> _NewCustomProperties
    )
    {
        // When the counts match and every old key is found in the new dictionary, the two key sets
        // are identical, so this check together with the loop below covers added, removed and
        // altered entries.
        if (_OldCustomProperties.Count != _NewCustomProperties.Count) { return true; }

        foreach (var keyValuePair in _OldCustomProperties)
        {
            // Values are compared with string inequality, which is ordinal and case-sensitive.
            if (!_NewCustomProperties.TryGetValue(keyValuePair.Key, out string s) ||
                s != keyValuePair.Value)
            {
                return true;
            }
        }

        return false;
    }

    public List<LongId> GetChangedKeys(
        Dictionary<string, string> _OldCustomProperties,
        Dictionary<string, string> _NewCustomProperties
    )
    {
        // Returns every key from either dictionary, not only the keys whose values differ: old
        // keys first, then keys that only the new dictionary has. For example, old {a, b} and new
        // {b, c} gives a, b, c.
        IEnumerable<string> GUiDs = _OldCustomProperties.Keys.Concat(_NewCustomProperties.Keys.Except(_OldCustomProperties.Keys));

        var toReturnValues = GUiDs
            .Select(value => PropertyExtensions.ParseKey(value))
            .ToList();

        return toReturnValues;
    }

    public List<KeyValueRpc_IdString> ToKeyValueFromItems(
        List<FilePropertyHandler> _MyCustomProperties
    )
    {
        var toReturn = new List<KeyValueRpc_IdString>();

        // Only handlers that pass ValidateCustomProperty are included; each one becomes a pair of
        // its definition id and its display name.
        foreach (var myCustomProperty in _MyCustomProperties.FindAll(
                     (FilePropertyHandler property) => ValidateCustomProperty(property)
                 ))
        {
            toReturn.Add(
                new KeyValueRpc_IdString(
                    myCustomProperty.GetPropertyDefinitionId(),
                    myCustomProperty.GetDisplayName()
                )
            );
        }

        return toReturn;
    }

    private static bool ValidateCustomProperty(FilePropertyHandler _CustomProperty)
    {
        // A handler qualifies when it is non-null, has a master id and is of kind Text, List or
        // Date.
        var IsValidCustomProperty =
            (_CustomProperty is not null
             &&
             PropertyExtensions.HasMasterId(_CustomProperty)
             &&
             (_CustomProperty.GetAssetKind() == PropertyKind.Text ||
              _CustomProperty.GetAssetKind() == PropertyKind.List ||
              _CustomProperty.GetAssetKind() == PropertyKind.Date)
            );
        return IsValidCustomProperty;
    }

    private static bool MapCustomPropertyIdToStrings(LongId id, out string value)
    {
        if ((long)id == -1L)
        {
            value = "title";
            return true;
        }

        value = String.Empty;
        return false;
    }



    public static List<KeyValueRpc_IdString> DefaultKeyValues()
    {
        var listOfStrings =
            System.Linq.Enumerable.ToList(StringPairs.BuildCombinations("fileName,Description,User Entered,Analysis Model,Author",
                "Label,Description,Extended Object Type,Analysis Type,Owner History"));

        // The four defaults use the negative ids -2 through -5, paired in order with the first
        // four combinations.
        return new List<KeyValueRpc_IdString>
        {
            new KeyValueRpc_IdString((LongId)(-2L), listOfStrings[0]),
            new KeyValueRpc_IdString((LongId)(-3L), listOfStrings[1]),
            new KeyValueRpc_IdString((LongId)(-4L), listOfStrings[2]),
            new KeyValueRpc_IdString((LongId)(-5L), listOfStrings[3])
        };
    }
}
