using System.Collections.Generic;
using Calbedex.Plugins.Core.Client.Shared.Models;

namespace Calbedex.Plugins.Core.Client.Build.Models.PririLor
{
    internal class BoxUploadMetaData
    {
        /// <summary>
        /// Gets or sets the optional file/comment name.  0: not set will keep the server default name: "some.pdf", "some-1.pdf", "some-2.pdf".  .
        /// </summary>
        public string Filename { get; set; }

        /// <summary>
        /// Gets or sets a value indicating the file is a new version of this masterid (e.g.a version 2 upload to a version 1 document) (optional).
        /// </summary>
        /// <remarks>Either MasterID, AreaFileID or FolderID must be set.</remarks>
        public bpx? MasterID { get; set; }

        /// <summary>
        /// Gets or sets a value indicating the file should be uploaded as a new document at the specified area (optional).
        /// </summary>
        /// <remarks>Either MasterID, AreaFileID or FolderID must be set</remarks>
        public bpx? AreaFileID { get; set; }

        /// <summary>
        /// Gets or sets a value indicating the file should be uploaded as a new document at the specified folder (optional).
        /// </summary>
        /// <remarks>Either MasterID, AreaFileID or FolderID must be set</remarks>
        public bpx? FolderID { get; set; }

        /// <summary>
        /// Gets or sets the optional file properties, as found in the Document Panel (e.g.just like those on the column "Add file").
        /// </summary>
        public List<KeyValueRpc_IdString> Properties { get; set; }

        /// <summary>
        /// Gets or sets optional status code ID to apply after upload (e.g., 'For Review' :26). Allowed codes are defined in the project revision codes
        /// lists (advanced under project settings).
        /// </summary>
        public bpx? StatusCodeID { get; set; }

        /// <summary>
        /// Gets or sets optional path to a PDF representation of the BCX file, to be used in the Read Only DBE clients. Will be overwritten by a file named like the BCX-file with -dbe suffix
        /// if found on the client.
        /// </summary>
        public string DbePdfFilePath { get; set; }

        /// <summary>
        /// Gets or sets optional upload Log ID if this upload is an iteration on a previously aborted/expired one.
        /// </summary>
        public bpx? UploadLogID { get; set; }

        /// <summary>
        /// Gets or sets a value indicating Id of uploadPackage (single file even for multi file comment) .
        /// </summary>
        /// <remarks>Used only internally from box, this proerty is ignored when user try to upload pdf</remarks>
        public bpx? SelectedPackageID { get; set; }
    }
}
