/*
 * Holds model data as plain get/set properties: two ids, a main native file guid, an external id
 * and a file name. Nothing here validates or converts a value, and each one is stored exactly as
 * assigned.
 */
namespace Calbedex.Plugins.Core.Upload.RPC.Models
{
    /// <summary>
    /// Represents model data
    /// </summary>
    internal class PluginWeb_BuildingModel
    {
        /// <summary>
        /// LongId is a value type, so Id and BuildingId read as its default until set, while the
        /// string fields start as null.
        /// </summary>
        private LongId _Id;

        private LongId _BuildingId;

        private string _MainNativeFileGuid;

        private string _ExternalId;

        private string _FileName;

        public LongId Id
        {
            get
            {
                return this._Id;
            }
            set
            {
                this._Id = value;
            }
        }

        public LongId BuildingId
        {
            get
            {
                return this._BuildingId;
            }
            set
            {
                this._BuildingId = value;
            }
        }

        public string MainNativeFileGuid
        {
            get
            {
                return this._MainNativeFileGuid;
            }
            set
            {
                this._MainNativeFileGuid = value;
            }
        }

        public string ExternalId
        {
            get
            {
                return this._ExternalId;
            }
            set
            {
                this._ExternalId = value;
            }
        }

        public string FileName
        {
            get
            {
                return this._FileName;
            }
            set
            {
                this._FileName = value;
            }
        }
    }
}
