/*
 * Plugin data item with enabled and visible flags, both false until they are set.
 */
using System.Web;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Calbedex.Plugins.Core.Shared.Models;
using Calbedex.Plugins.Core.Shared.Services;

public sealed class PluginFlags:Plugin_AbstractData
{
    public bool IsEnabled;
    public bool IsVisible;
}
