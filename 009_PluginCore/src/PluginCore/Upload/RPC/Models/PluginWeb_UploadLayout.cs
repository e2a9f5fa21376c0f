/*
 * Holds the custom columns and buttons of the upload layout; both lists start empty.
 */
using System.Collections.Generic;

namespace PluginCore.Upload.RPC.Models
{
	internal class PluginWeb_UploadLayout
	{
		public List<PluginWeb_CustomColumn> CustomColumns { get; set; } = new List<PluginWeb_CustomColumn>();

		public List<PluginWeb_CustomButton> CustomButtons { get; set; } = new List<PluginWeb_CustomButton>();

		/// <summary>
		/// Compares on PropertyDefinitionMasterId alone, so a second column with ID 5 is rejected
		/// even under a different name; the list then stays unchanged and a message box names that
		/// column and its ID.
		/// </summary>
		public void AddColumnIfUnique(PluginWeb_CustomColumn columnToBeAdded)
		{
			if (CustomColumns.Find((PluginWeb_CustomColumn x) => x.PropertyDefinitionMasterId == columnToBeAdded.PropertyDefinitionMasterId) == null)
			{
				CustomColumns.Add(columnToBeAdded);
			}
			else
			{
				MessageBoxX.Instance().Show(string.Format("Upload settings already contain {0} with ID {1}.", columnToBeAdded.Name, columnToBeAdded.PropertyDefinitionMasterId), null, false, false);
			}
		}
	}
}
