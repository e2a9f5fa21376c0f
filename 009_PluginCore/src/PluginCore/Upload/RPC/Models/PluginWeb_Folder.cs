/*
 * Mirrors a box folder as a plugin folder node that can hold child nodes.
 */
using System.Collections.Generic;
using PluginCore.RPC;

namespace PluginCore.Upload.RPC.Models
{
	internal class PluginWeb_Folder
	{
		public int ID { get; set; }

		public string Name { get; set; }

		public int? ParentID { get; set; }

		public bool HasWritePermission { get; set; }

		/// <summary>
		/// Starts as an empty list, so callers can add children without checking for null.
		/// </summary>
		public List<PluginWeb_Folder> Children { get; set; } = new List<PluginWeb_Folder>();

		/// <summary>
		/// Copies only ID, name, parent ID and write permission; the result's Children list stays
		/// empty.
		/// </summary>
		public static PluginWeb_Folder CreatePluginFolderFromBoxFolder(PririLorFolder boxFolder)
		{
			PluginWeb_Folder pluginWeb_Folder = new PluginWeb_Folder();
			pluginWeb_Folder.ID = boxFolder.ID;
			pluginWeb_Folder.Name = boxFolder.Name;
			pluginWeb_Folder.ParentID = boxFolder.ParentID;
			pluginWeb_Folder.HasWritePermission = boxFolder.HasWritePermission;
			return pluginWeb_Folder;
		}
	}
}
