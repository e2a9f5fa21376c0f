/*
 * Holds the identity of one building model, made up of the external and file IDs, the building,
 * base and model IDs, the name and the file name. BuildingSelectorCommands initializes and commits
 * this type. The properties read and write their backing fields with no validation, so the numeric
 * IDs start at 0 and the strings start as null until they are set.
 */
namespace PluginCore.Shared.Models
{
	public class BuildingModel
	{
		private string _externalId;

		private string _fileId;

		private int _buildingId;

		private int _buildingBaseId;

		private int _buildingModelId;

		private string _name;

		private string _fileName;

		public string ExternalID
		{
			get
			{
				return _externalId;
			}
			set
			{
				_externalId = value;
			}
		}

		public string FileID
		{
			get
			{
				return _fileId;
			}
			set
			{
				_fileId = value;
			}
		}

		public int BuildingID
		{
			get
			{
				return _buildingId;
			}
			set
			{
				_buildingId = value;
			}
		}

		public int BuildingBaseID
		{
			get
			{
				return _buildingBaseId;
			}
			set
			{
				_buildingBaseId = value;
			}
		}

		public int BuildingModelID
		{
			get
			{
				return _buildingModelId;
			}
			set
			{
				_buildingModelId = value;
			}
		}

		public string Name
		{
			get
			{
				return _name;
			}
			set
			{
				_name = value;
			}
		}

		public string FileName
		{
			get
			{
				return _fileName;
			}
			set
			{
				_fileName = value;
			}
		}
	}
}
