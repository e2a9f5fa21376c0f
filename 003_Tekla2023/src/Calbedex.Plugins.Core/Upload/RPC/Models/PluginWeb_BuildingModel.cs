/*
 * Holds a building model's identifiers and file details as plain settable properties, with no
 * factory or checks. Every field stays at its default (null strings, default LongId values) until
 * a caller sets it.
 */
namespace Calbedex.Plugins.Core.Upload.RPC.Models
{
    internal class PluginWeb_BuildingModel
    {
        private LongId id;

        private LongId buildingId;

        /// <summary>
        /// Kept as a string while Id and BuildingId use LongId, so no parsing or validation happens
        /// here.
        /// </summary>
        private string mainNativeFileGuid;

        private string externalId;

        private string fileName;

        public LongId Id
        {
            get
            {
                return this.id;
            }
            set
            {
                this.id = value;
            }
        }

        public LongId BuildingId
        {
            get
            {
                return this.buildingId;
            }
            set
            {
                this.buildingId = value;
            }
        }

        public string MainNativeFileGuid
        {
            get
            {
                return this.mainNativeFileGuid;
            }
            set
            {
                this.mainNativeFileGuid = value;
            }
        }

        public string ExternalId
        {
            get
            {
                return this.externalId;
            }
            set
            {
                this.externalId = value;
            }
        }

        public string FileName
        {
            get
            {
                return this.fileName;
            }
            set
            {
                this.fileName = value;
            }
        }
    }
}
