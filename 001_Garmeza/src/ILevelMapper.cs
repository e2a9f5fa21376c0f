/*
 * Maps objects and drawing styles to PluginWeb_LevelMapping entries, then turns those mappings,
 * the styles and named double levels into a StringBuilder report. BuildLevelReport accepts the
 * same list type that CreateMappings returns, so the output of one can feed the other. Levels are
 * a list of key-value pairs rather than a dictionary, so the same name may appear more than once.
 */
using System.Collections.Generic;
using System.Web;

using System.Text;
using Calbedex.Plugins.Core.Shared.Models;
using Calbedex.Plugins.Core.Upload.RPC.Models;

internal interface ILevelMapper
{
	System.Collections.Generic.List<Calbedex.Plugins.Core.Upload.RPC.Models.PluginWeb_LevelMapping> CreateMappings(System.Collections.Generic.List<ObjectCopy> objects, System.Collections.Generic.List<DrawingStyle> styles);
	System.Text.StringBuilder BuildLevelReport(System.Collections.Generic.List<Calbedex.Plugins.Core.Upload.RPC.Models.PluginWeb_LevelMapping> mappings, System.Collections.Generic.List<DrawingStyle> styles, System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, double>> levels);
}
