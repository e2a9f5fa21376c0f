using System.Collections.Generic;


namespace Calbedex.Plugins.Core.Upload.RPC.Models;

public class PluginWeb_Folder
{
    public LongId                        ID                     { get; set; }
    public string                        Name                   { get; set; }
    public LongId?                       ParentID               { get; set; }
    public bool                          HasWritePermission     { get; set; }
    public List<PluginWeb_Folder>        Children               { get; set; } = new();
    public List<LongId>                  RequiredDrawingMetaData { get; set; } = new();
    public List<LongId>                  RequiredModelMetaData   { get; set; } = new();


    /// <summary>
    /// Creates a new instance of the PluginWeb_Folder class from a given Box folder.
    /// </summary>
    /// <param name="boxFolder">The Box folder from which to create the PluginWeb_Folder.</param>
    /// <returns>A new instance of the PluginWeb_Folder class.</returns>
    public static PluginWeb_Folder CreatePluginFolderFromBoxFolder(ModelFilter boxFolder) =>
        new()
        {
            ID                      = boxFolder.GetModelId(),
            Name                    = boxFolder.Name,
            ParentID                = boxFolder.GetParentId(),
            HasWritePermission      = boxFolder.GetIsEnabled(),
            RequiredDrawingMetaData = boxFolder.GetIncludedIds() ?? new List<LongId>(),
            RequiredModelMetaData   = boxFolder.GetExcludedIds() ?? new List<LongId>()
        };
}
