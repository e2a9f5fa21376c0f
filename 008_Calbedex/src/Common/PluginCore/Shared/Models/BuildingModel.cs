/*
 * Holds one building model's identifiers and display data as a plain property bag: three integer
 * IDs, two string IDs, a name and a file name. Each property reads and writes its own backing
 * field with no validation, so null strings and zero or negative IDs are stored as given.
 * BuildingSelectorCommands uses this type as the item it checks and commits, and as the element of
 * the list its Initialize returns.
 */
namespace PluginCore.Shared.Models
{
    public class BuildingModel
    {
        /// <summary>
        /// A new instance leaves every string null and every integer 0 until the matching property
        /// is set.
        /// </summary>
        private string _ExternalID;
        private string _FileID;
        private int _BuildingID;
        private int _BuildingBaseID;
        private int _BuildingModelID;
        private string _Name;
        private string _FileName;

        public string ExternalID
        {
            get
            {
                return _ExternalID;
            }

            set
            {
                _ExternalID = value;
            }
        }

        public string FileID
        {
            get
            {
                return _FileID;
            }

            set
            {
                _FileID = value;
            }
        }

        public int BuildingID
        {
            get
            {
                return _BuildingID;
            }

            set
            {
                _BuildingID = value;
            }
        }

        public int BuildingBaseID
        {
            get
            {
                return _BuildingBaseID;
            }

            set
            {
                _BuildingBaseID = value;
            }
        }

        public int BuildingModelID
        {
            get
            {
                return _BuildingModelID;
            }

            set
            {
                _BuildingModelID = value;
            }
        }

        public string Name
        {
            get
            {
                return _Name;
            }

            set
            {
                _Name = value;
            }
        }

        public string FileName
        {
            get
            {
                return _FileName;
            }

            set
            {
                _FileName = value;
            }
        }
    }
}
