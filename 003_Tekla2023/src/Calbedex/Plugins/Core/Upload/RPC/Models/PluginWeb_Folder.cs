/*
 * Represents a folder in a tree: its id, its parent id, whether it can be written to, its child
 * folders, and the metadata ids that drawings and models must carry in it. Instances are built
 * from a BoxFolderItem.
 */
using System.Collections.Generic;

namespace Calbedex.Plugins.Core.Upload.RPC.Models
{
	public class PluginWeb_Folder
	{
		public LongId ID { get; set; }

		public string Name { get; set; }

		public LongId? ParentID { get; set; }

		public bool HasWritePermission { get; set; }

		public List<PluginWeb_Folder> Children { get; set; } = new List<PluginWeb_Folder>();


		public List<LongId> RequiredDrawingMetaData { get; set; } = new List<LongId>();


		public List<LongId> RequiredModelMetaData { get; set; } = new List<LongId>();


		/// <summary>
		/// If the box folder returns null for either required-metadata list, an empty list is
		/// stored instead. Children is not filled here and stays empty.
		/// </summary>
		public static PluginWeb_Folder CreatePluginFolderFromBoxFolder(BoxFolderItem boxFolder)
		{
			return new PluginWeb_Folder
			{
				ID = boxFolder.GetId(),
				Name = boxFolder.Name,
				ParentID = boxFolder.GetParentId(),
				HasWritePermission = boxFolder.GetHasWritePermission(),
				RequiredDrawingMetaData = (boxFolder.GetRequiredDrawingMetaData() ?? new List<LongId>()),
				RequiredModelMetaData = (boxFolder.GetRequiredModelMetaData() ?? new List<LongId>())
			};
		}
	}
}
