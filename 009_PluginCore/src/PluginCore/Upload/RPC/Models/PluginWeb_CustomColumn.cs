// The older upload pages (PluginCore.Upload.*) name the upload table's custom column PluginWeb_CustomColumn: the
// class that the build has as Calbedex.Plugins.Core.Upload.RPC.Models.PluginWeb_CustomColumn.
global using PluginWeb_CustomColumn = Calbedex.Plugins.Core.Upload.RPC.Models.PluginWeb_CustomColumn;
