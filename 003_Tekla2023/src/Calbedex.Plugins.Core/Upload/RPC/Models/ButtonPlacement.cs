/// <summary>
/// Where the web page puts a plug-in's custom button (PluginWeb_CustomButton.Placement), sent as a number.
/// Declared in the global namespace: the button models that use it live in Calbedex.Plugins.Core.Upload.RPC.Models
/// and in PluginCore.Upload.RPC.Models.
/// </summary>
public enum ButtonPlacement
{
    /// <summary>The page's own place for plug-in buttons.</summary>
    Default = 0,

    /// <summary>The "tools" tab of the toolbar.</summary>
    ToolbarTabTools = 1,

    /// <summary>The project part of the sidebar.</summary>
    SidebarProject = 2,

    /// <summary>The comments button's place (the obfuscated name that CommentsButtonProvider uses).</summary>
    mtf = 3,
}
