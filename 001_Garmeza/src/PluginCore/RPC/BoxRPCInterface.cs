/*
 * Carries the metadata for one file upload as settable properties only: a file name, nullable ids
 * that place the file, a PDF path and key-value properties, with no logic or checks of its own.
 */
using Calbedex.Plugins.Core.Client.Shared.Models;
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using System.Web;
using System.Runtime.Serialization;
using System.Windows;

namespace PluginCore.RPC
{
    public class BoxUploadMetaData
    {
        public string Filename { get; set; }
      
        /// <summary>
        /// Each id is nullable, so an absent id can be held as null instead of 0.
        /// </summary>
        public Nullable<int> MasterID { get; set; }

        [DataMember(IsRequired = false)]
        public Nullable<int> AreaFileID { get; set; }

        public Nullable<int> FolderID { get; set; }

        public List<KeyValueIntString> Properties { get; set; }

        [DataMember(IsRequired = false)]
        public Nullable<int> StatusCodeID { get; set; }

        [DataMember(IsRequired = false)]
        public string DbePdfFilePath { get; set; }

        [DataMember(IsRequired = false)]
        public Nullable<int> UploadLogID { get; set; }

        [DataMember(IsRequired = false)]
        public Nullable<int> SelectedPackageID { get; set; }
    }
}
