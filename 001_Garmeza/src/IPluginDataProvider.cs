/*
 * Read-only plugin data: lists of sections, layers, report sections, placements, data and flags,
 * plus a name, keys, section-scoped values, raw bytes, text, and a map from data objects to
 * strings.
 */
using System.Collections.Generic;
using System.Web;
using Calbedex.Plugins.Core.Shared.Models;

public interface IPluginDataProvider
{
	System.Collections.Generic.List<ProjectSection> GetSections();
	System.Collections.Generic.List<Layer> GetLayers();
	System.Collections.Generic.List<ReportSection> GetReportSections();
	System.Collections.Generic.List<PluginPlacement> GetPlacements();
	System.Collections.Generic.List<PluginData2> GetPluginData();
	System.Collections.Generic.List<PluginFlags> GetPluginFlags();
	string GetName();
	System.Collections.Generic.List<string> GetKeys();
	/// <summary>
	/// Values are addressed by section and key; GetValues returns a whole section as a dictionary,
	/// so each key appears once within that result.
	/// </summary>
	string GetValue(string section, string key);
	System.Collections.Generic.Dictionary<string, string> GetValues(string section);
	byte[] GetBytes(string key);
	/// <summary>
	/// Overload of GetSections that takes a list of section names, next to the parameterless form.
	/// </summary>
	System.Collections.Generic.List<ProjectSection> GetSections(System.Collections.Generic.List<string> names);
	string GetText(string key);
	System.Collections.Generic.Dictionary<Plugin_AbstractData, string> GetDataMap();
}
