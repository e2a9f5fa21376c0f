/*
 * Models one node of a folder tree, with a write flag and the required drawing and model metadata
 * ids. CreatePluginFolderFromBoxFolder builds a node from an ItemModel, with nullable reference
 * checks turned on.
 */
#nullable enable
using System.Collections.Generic;

namespace Calbedex.Plugins.Core.Upload.RPC.Models
{
    public class PluginWeb_Folder
    {
        public LongId ID { get; set; }

        /// <summary>
        /// The null! only silences the nullable warning, so Name holds null until it is assigned.
        /// </summary>
        public string Name { get; set; } = null!;

        public LongId? ParentID { get; set; }

        public bool HasWritePermission { get; set; }

        public List<PluginWeb_Folder> Children { get; set; } = new List<PluginWeb_Folder>();

        public List<LongId> RequiredDrawingMetaData { get; set; } = new List<LongId>();

        public List<LongId> RequiredModelMetaData { get; set; } = new List<LongId>();

        public static PluginWeb_Folder CreatePluginFolderFromBoxFolder(ItemModel boxFolder)
        {
            // Null results from GetItems and GetHistory become empty lists, so both
            // required-metadata lists are non-null here. Children is not filled and keeps its
            // empty initial list.
            return new PluginWeb_Folder
            {
                ID = boxFolder.GetPrimary(),
                Name = boxFolder.Name,
                ParentID = boxFolder.GetSecondary(),
                HasWritePermission = boxFolder.IsEnabled(),
                RequiredDrawingMetaData = boxFolder.GetItems() ?? new List<LongId>(),
                RequiredModelMetaData = boxFolder.GetHistory() ?? new List<LongId>()
            };
        }
    }
}
#nullable restore
