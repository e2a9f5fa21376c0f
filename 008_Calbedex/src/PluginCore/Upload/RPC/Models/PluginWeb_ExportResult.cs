/*
 * Carries the outcome of a file export to the web UI; each of the three static factories sets all
 * five fields, so strings are null only when a caller passes null.
 */
namespace PluginCore.Upload.RPC.Models
{
    class PluginWeb_ExportResult
    {
        public ExportStatus Status;
        public string Message;
        public string WarningsRooms;
        public string FileID;
        public bool ProcessingFile;

        /// <summary>
        /// Always reports ExportStatus.Done with an empty Message; for example, Success("") with
        /// the defaults yields FileID "" and ProcessingFile false.
        /// </summary>
        public static PluginWeb_ExportResult Success(string warningsRooms, bool processingFile = false, string fileID = "")
        {
            var result = new PluginWeb_ExportResult();
            result.Status = ExportStatus.Done;
            result.Message = string.Empty;
            result.WarningsRooms = warningsRooms;
            result.FileID = fileID;
            result.ProcessingFile = processingFile;

            return result;
        }

        /// <summary>
        /// Unlike Success, the caller chooses the status here, so any ExportStatus value, Done
        /// included, can come back through this path along with a message.
        /// </summary>
        public static PluginWeb_ExportResult Failed(ExportStatus status, string message, string warningsRooms, bool processingFile = false, string fileID = "")
        {
            var result = new PluginWeb_ExportResult();
            result.Status = status;
            result.Message = message;
            result.WarningsRooms = warningsRooms;
            result.FileID = fileID;
            result.ProcessingFile = processingFile;

            return result;
        }

        /// <summary>
        /// Resets ProcessingFile, FileID, WarningsRooms and Message to false or empty so only the
        /// given status carries information.
        /// </summary>
        public static PluginWeb_ExportResult Started(ExportStatus status)
        {
            var result = new PluginWeb_ExportResult();
            result.ProcessingFile = false;
            result.FileID = string.Empty;
            result.Status = status;
            result.WarningsRooms = string.Empty;
            result.Message = string.Empty;

            return result;
        }
    }
}
