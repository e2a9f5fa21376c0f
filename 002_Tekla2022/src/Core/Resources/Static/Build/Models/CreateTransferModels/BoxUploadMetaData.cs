/*
 * Property bag describing one upload: a file name, optional BoxId identifiers, id/string property
 * pairs and a PDF file path, with no logic.
 */
using System.Collections.Generic;
using Calbedex.Plugins.Core.Client.Shared.Models;

namespace Calbedex.Plugins.Core.Client.Build.Models.PririLor
{
    class BoxUploadMetaData
    {
        public string Filename { get; set; }

        public BoxId? MasterID { get; set; }

        public BoxId? AreaFileID { get; set; }

        public BoxId? FolderID { get; set; }

        /// <summary>
        /// Not initialized, so it stays null until a caller assigns a list.
        /// </summary>
        public List<KeyValueRpc_IdString> Properties { get; set; }

        public BoxId? StatusCodeID { get; set; }

        public string DbePdfFilePath { get; set; }

        public BoxId? UploadLogID { get; set; }

        public BoxId? SelectedPackageID { get; set; }
    }
}
