using System.Collections.Generic;
using PluginCore.RPC;
using Tekla.Structures.Model;

namespace Wizard
{
    /// <summary>
    /// The options of the export wizard that its pages share (WizardControl hands the same object to each step):
    /// the model to export, the Box files already there, the files and levels to upload and whether the user
    /// confirmed the export.
    /// </summary>
    public sealed class ExportOptions
    {
        /// <summary>A level of the export and what the export does with it on the service.</summary>
        public sealed class LevelEntry
        {
            public enum ChangeType
            {
                New,
                Update,
                Delete
            }

            public string Name;

            public string ExternalId;

            public ChangeType Change;
        }

        /// <summary>A file of the upload; RemoteId is the id of its copy on the service, null for a new file.</summary>
        public sealed class UploadItem
        {
            public string FileName;

            public string RemoteId;
        }

        /// <summary>The open Tekla model.</summary>
        public Model Source;

        /// <summary>Whether the model itself is exported.</summary>
        public bool ExportModel;

        /// <summary>The id of the model view to export.</summary>
        public int? ModelId;

        /// <summary>The external id of the model's upload on the service (null before the first upload).</summary>
        public string ModelExternalId;

        public bool IsConfirmed;

        public PririLorSettings BoxSettings;

        public List<PririLorFile> ExistingFiles = new List<PririLorFile>();

        public List<UploadItem> UploadItems = new List<UploadItem>();

        public List<LevelEntry> Levels = new List<LevelEntry>();
    }

    /// <summary>Names and ids of the files that an export writes.</summary>
    internal static class ExportFileNames
    {
        /// <summary>The id of the model's file from an earlier upload: null when the model was never uploaded.</summary>
        public static string GetModelFileId(ExportOptions options)
        {
            return options.ModelExternalId;
        }
    }
}
