/*
 * Bundles the data for an upload: a list of columns, a shared list of properties and the files
 * that already exist. Every list starts null until a caller assigns one.
 */
using System.Collections.Generic;

namespace Calbedex.Plugins.Core.RPC
{
	public class CAD_BoxUploadData
	{
		private List<PririLorColumn> columns;
		private List<CAD_BoxProperty> properties;
		private List<CAD_BoxFile> existingFiles;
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
		public List<CAD_BoxFile> ExistingFiles
		{
			get
			{
				return existingFiles;
			}
			set
			{
				existingFiles = value;
			}
		}
	}
}
