/*
 * Carries the outcome of a file export as a flat record of public fields, filled in by three
 * static factories. Success keeps Message empty, Failed records the status and message the caller
 * gives, and Started sets every text field to empty and ProcessingFile to false.
 */
using PluginCore.BearingsImageProvider;

namespace PluginCore.Upload.RPC.Models
{
    internal class PluginWeb_ExportResult
    {
        public ExportStatus Status;
        public string Message;
        public string WarningsRooms;
        public string FileID;
        public bool ProcessingFile;

        public static PluginWeb_ExportResult Success(string warningsRooms, bool processingFile = false,
            string fileID = "") =>
            new PluginWeb_ExportResult
            {
                Status = ExportStatus.Success,
                Message = string.Empty,
                WarningsRooms = warningsRooms,
                ProcessingFile = processingFile,
                FileID = fileID
            };

        /// <summary>
        /// The status is stored as given, so the caller chooses which failure kind is reported;
        /// fileID defaults to an empty string, not null.
        /// </summary>
        public static PluginWeb_ExportResult Failed(ExportStatus status, string message, string warningsRooms,
            bool processingFile = false, string fileID = "") =>
            new PluginWeb_ExportResult
            {
                Status = status,
                Message = message,
                WarningsRooms = warningsRooms,
                ProcessingFile = processingFile,
                FileID = fileID
            };

        /// <summary>
        /// The status comes from the caller, so the same factory serves any start state; no
        /// warnings or file ID exist yet.
        /// </summary>
        public static PluginWeb_ExportResult Started(ExportStatus status) =>
            new PluginWeb_ExportResult
            {
                Status = status,
                Message = string.Empty,
                WarningsRooms = string.Empty,
                ProcessingFile = false,
                FileID = string.Empty
            };
    }
}
