/*
 * Holds upload dialog data: IFC configuration entries with a name, id and selected flag, and
 * upload component info that pairs a layout with the files to upload. The layout owns the custom
 * column and button lists and adds a column only when no listed column shares its
 * PropertyDefinitionMasterId. A duplicate leaves the list unchanged and shows a message through
 * the application's message service.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace PluginCore.Upload.RPC.Models
{
	internal class PluginWeb_IFCConfigurationData
	{
		private string name;

		private string id;

		private bool isSelected;

		public string Name
		{
			get
			{
				return name;
			}
			set
			{
				name = value;
			}
		}

		public string Id
		{
			get
			{
				return id;
			}
			set
			{
				id = value;
			}
		}

		public bool IsSelected
		{
			get
			{
				return isSelected;
			}
			set
			{
				isSelected = value;
			}
		}
	}
	internal class PluginWeb_UploadComponentInfo
	{
		private PluginWeb_UploadLayout layout;

		private List<PluginWeb_File> uploadFiles;

		public PluginWeb_UploadLayout Layout
		{
			get
			{
				return layout;
			}
			set
			{
				layout = value;
			}
		}

		public List<PluginWeb_File> UploadFiles
		{
			get
			{
				return uploadFiles;
			}
			set
			{
				uploadFiles = value;
			}
		}
	}
	internal class PluginWeb_UploadLayout
	{
		/// <summary>
		/// Both lists start empty, so Find and Add work on a fresh layout; AddColumnIfUnique needs
		/// CustomColumns to stay non-null.
		/// </summary>
		private List<PluginWeb_CustomColumn> customColumns = new List<PluginWeb_CustomColumn>();

		private List<PluginWeb_CustomButton> customButtons = new List<PluginWeb_CustomButton>();

		public List<PluginWeb_CustomColumn> CustomColumns
		{
			get
			{
				return customColumns;
			}
			set
			{
				customColumns = value;
			}
		}

		public List<PluginWeb_CustomButton> CustomButtons
		{
			get
			{
				return customButtons;
			}
			set
			{
				customButtons = value;
			}
		}

		/// <summary>
		/// Uniqueness is by PropertyDefinitionMasterId alone: with a column of master id 5 listed,
		/// adding another column with id 5 under any name shows the message and adds nothing.
		/// </summary>
		public void AddColumnIfUnique(PluginWeb_CustomColumn columnToBeAdded)
		{
			if (CustomColumns.Find((PluginWeb_CustomColumn x) => x.PropertyDefinitionMasterId == columnToBeAdded.PropertyDefinitionMasterId) == null)
			{
				CustomColumns.Add(columnToBeAdded);
			}
			else
			{
				// The resource string is formatted with the column's name as {0} and its master id
				// as {1}.
				AppInfo.GetMessageService().ShowMessage(string.Format(ResourceStrings.GetString(1300039654), columnToBeAdded.Name, columnToBeAdded.PropertyDefinitionMasterId), null, false, false);
			}
		}
	}
}
