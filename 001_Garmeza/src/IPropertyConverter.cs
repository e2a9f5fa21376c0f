/*
 * Converts property data between string dictionaries, KeyValueRpc_IdString lists and
 * PropertyValueForFile lists, validates property changes, and compares old and new dictionaries.
 * ToKeyValueList and ToDictionary convert in opposite directions between the same two shapes.
 */
using System.Collections.Generic;
using System.Web;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Calbedex.Plugins.Core.Client.Shared.Models;
using Calbedex.Plugins.Core.Config;
using Calbedex.Plugins.Core.Upload.RPC.Models;
using FluentValidation.Results;

internal interface IPropertyConverter
{
	System.Collections.Generic.List<Calbedex.Plugins.Core.Client.Shared.Models.KeyValueRpc_IdString> ToKeyValueList(System.Collections.Generic.Dictionary<string, string> values);
	/// <summary>
	/// Returns pass or fail, and passes the FluentValidation results back through the out list; C#
	/// requires the method to assign that list before every return.
	/// </summary>
	bool Validate(System.Collections.Generic.List<Calbedex.Plugins.Core.Upload.RPC.Models.PluginWeb_PropertyChanges> changes, out System.Collections.Generic.List<FluentValidation.Results.ValidationResult> results);
	System.Collections.Generic.Dictionary<string, string> ToDictionary(System.Collections.Generic.List<Calbedex.Plugins.Core.Client.Shared.Models.KeyValueRpc_IdString> values);
	System.Collections.Generic.List<Calbedex.Plugins.Core.Upload.RPC.Models.PropertyValueForFile> ToPropertyValues(System.Collections.Generic.List<Calbedex.Plugins.Core.Upload.RPC.Models.PluginWeb_PropertyChanges> changes);
	/// <summary>
	/// HasChanged, GetChangedKeys and GetRemovedKeys all take the old dictionary first and the new
	/// one second; the two key methods return LongId values, not the string keys.
	/// </summary>
	bool HasChanged(System.Collections.Generic.Dictionary<string, string> oldValues, System.Collections.Generic.Dictionary<string, string> newValues);
	System.Collections.Generic.List<LongId> GetChangedKeys(System.Collections.Generic.Dictionary<string, string> oldValues, System.Collections.Generic.Dictionary<string, string> newValues);
	/// <summary>
	/// Builds key-value pairs from FilePropertyHandler items instead of from a dictionary.
	/// </summary>
	System.Collections.Generic.List<Calbedex.Plugins.Core.Client.Shared.Models.KeyValueRpc_IdString> ToKeyValueFromItems(System.Collections.Generic.List<FilePropertyHandler> items);
	System.Collections.Generic.List<LongId> GetRemovedKeys(System.Collections.Generic.Dictionary<string, string> oldValues, System.Collections.Generic.Dictionary<string, string> newValues);
}
