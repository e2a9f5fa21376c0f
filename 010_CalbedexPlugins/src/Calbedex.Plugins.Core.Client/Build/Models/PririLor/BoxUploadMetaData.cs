/*
 * A mutable carrier for one file's details: its name, a second path string, a list of ID-to-string
 * properties and six optional RecordId references. Each property reads and writes its backing
 * field directly, with no checks, defaults or conversion, so whatever a caller assigns, including
 * null, is what later readers see. Being internal, it can be used only inside this assembly.
 */
using System.Collections.Generic;
using Calbedex.Plugins.Core.Client.Shared.Models;

namespace Calbedex.Plugins.Core.Client.Build.Models.PririLor
{
    internal class BoxUploadMetaData
    {
        /// <summary>
        /// Every field starts at its type's default (null for the strings and the list, no value
        /// for the nullable IDs) until a setter runs; nothing here fills them in.
        /// </summary>
        private string filename;
        /// <summary>
        /// The IDs are nullable, so an unset reference stays distinguishable from any real RecordId
        /// value.
        /// </summary>
        private RecordId? masterId;
        private RecordId? areaFileId;
        private RecordId? folderId;
        /// <summary>
        /// The setter keeps the caller's list instance itself, so adding to or removing from that
        /// list after assignment also changes what Properties returns.
        /// </summary>
        private List<KeyValueRpc_IdString> properties;
        private RecordId? statusCodeId;
        private string dbePdfFilePath;
        private RecordId? uploadLogId;
        private RecordId? selectedPackageId;
        public string Filename
        {
            get
            {
                return filename;
            }
            set
            {
                filename = value;
            }
        }
        public RecordId? MasterID
        {
            get
            {
                return masterId;
            }
            set
            {
                masterId = value;
            }
        }
        public RecordId? AreaFileID
        {
            get
            {
                return areaFileId;
            }
            set
            {
                areaFileId = value;
            }
        }
        public RecordId? FolderID
        {
            get
            {
                return folderId;
            }
            set
            {
                folderId = value;
            }
        }
        public List<KeyValueRpc_IdString> Properties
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
        public RecordId? StatusCodeID
        {
            get
            {
                return statusCodeId;
            }
            set
            {
                statusCodeId = value;
            }
        }
        public string DbePdfFilePath
        {
            get
            {
                return dbePdfFilePath;
            }
            set
            {
                dbePdfFilePath = value;
            }
        }
        public RecordId? UploadLogID
        {
            get
            {
                return uploadLogId;
            }
            set
            {
                uploadLogId = value;
            }
        }
        public RecordId? SelectedPackageID
        {
            get
            {
                return selectedPackageId;
            }
            set
            {
                selectedPackageId = value;
            }
        }
    }
}
