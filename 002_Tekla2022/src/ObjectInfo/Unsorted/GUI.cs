/*
 * Extension methods that map property items, or definition and value pairs, into
 * PluginWeb_Property lists.
 */
using System.Collections.Generic;
using System.Linq;
using Calbedex.Plugins.Core.Upload.RPC.Models;

internal static class PluginWebExtensions
{
	public static List<PluginWeb_Property> ToPluginProperties(this List<BoxPropertyItem> properties)
	{
		// Each item is passed as both arguments to From.
		return properties.ConvertAll((BoxPropertyItem f) => PluginWeb_Property.From(f, f));
	}

	public static List<PluginWeb_Property> ToPluginProperties(this List<IProjectInfo> propertiesDefinitions, List<IUserProfile> propertiesValues)
	{
		// Each value is paired with the first definition that has the same project id. If no
		// definition matches, null is passed. A null value list returns null.
		return propertiesValues?.ConvertAll((IUserProfile x) => PluginWeb_Property.From(propertiesDefinitions.FirstOrDefault((IProjectInfo f) => (long)f.GetProjectId() == (long)x.GetProjectId()), x));
	}
}
