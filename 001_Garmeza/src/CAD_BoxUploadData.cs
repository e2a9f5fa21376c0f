/*
 * Groups the lists and flags for one upload: columns, folders, properties and package items, plus
 * flags for showing a status column and for requiring a package. Each property only stores or
 * returns its field reference, so an unset list reads null and a list assigned here stays shared
 * with whoever passed it.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PluginCore.RPC
{
	public class CAD_BoxUploadData
	{
		private List<PririLorColumn> columns;

		private List<PririLorFolder> folders;

		private List<CAD_BoxProperty> properties;

		private bool showStatusColumn;

		private List<PririLorPackageUploadItem> packageUploadItems;

		private bool packageRequired;

		public List<PririLorColumn> Columns
		{
			get
			{
				return columns;
			}
			set
			{
				columns = value;
			}
		}

		public List<PririLorFolder> Folders
		{
			get
			{
				return folders;
			}
			set
			{
				folders = value;
			}
		}

		public List<CAD_BoxProperty> Properties
		{
			get
			{
				return properties;
			}
			set
			{
				properties = value;
			}
		}

		/// <summary>
		/// ShowStatusColumn and both package members are marked DataMember(IsRequired = false),
		/// unlike the three lists above.
		/// </summary>
		[DataMember(IsRequired = false)]
		public bool ShowStatusColumn
		{
			get
			{
				return showStatusColumn;
			}
			set
			{
				showStatusColumn = value;
			}
		}

		[DataMember(IsRequired = false)]
		public List<PririLorPackageUploadItem> PackageUploadItems
		{
			get
			{
				return packageUploadItems;
			}
			set
			{
				packageUploadItems = value;
			}
		}

		[DataMember(IsRequired = false)]
		public bool PackageRequired
		{
			get
			{
				return packageRequired;
			}
			set
			{
				packageRequired = value;
			}
		}
	}
}
