/*
 * Carries the result of an export over RPC: a status, a message, room warnings, a file id and
 * whether the file is still being processed. Each of the three static factories sets all five
 * fields, so a result built through them has no field left at its default unless a caller passes
 * null.
 */
using PluginCore.Shared.Enums;

namespace PluginCore.Upload.RPC.Models
{
    internal class PluginWeb_ExportResult
    {
        public  ExportStatus Status;
        public string Message;
        public string WarningsRooms;
        public string FileID;
        public bool ProcessingFile;

        /// <summary>
        /// Message is forced to empty text. warningsRooms is stored as passed, so a null argument
        /// stays null. fileID defaults to empty text and processingFile defaults to false.
        /// </summary>
        public static PluginWeb_ExportResult Success(string warningsRooms, bool processingFile = false, string fileID = "")
        {
            PluginWeb_ExportResult pluginWebExportResult = new PluginWeb_ExportResult();
            pluginWebExportResult.Status = ExportStatus.Success;
            pluginWebExportResult.Message = string.Empty;
            pluginWebExportResult.WarningsRooms = warningsRooms;
            pluginWebExportResult.ProcessingFile = processingFile;
            pluginWebExportResult.FileID = fileID;
            return pluginWebExportResult;
        }

        /// <summary>
        /// Status comes from the caller rather than being fixed, and every argument, including
        /// message, is stored unchanged.
        /// </summary>
        public static PluginWeb_ExportResult Failed(ExportStatus status, string message, string warningsRooms, bool processingFile = false, string fileID = "")
        {
            PluginWeb_ExportResult pluginWebExportResult = new PluginWeb_ExportResult();
            pluginWebExportResult.Status = status;
            pluginWebExportResult.Message = message;
            pluginWebExportResult.WarningsRooms = warningsRooms;
            pluginWebExportResult.ProcessingFile = processingFile;
            pluginWebExportResult.FileID = fileID;
            return pluginWebExportResult;
        }
        
        /// <summary>
        /// Only Status carries information here, because every text field is set to empty and
        /// ProcessingFile to false.
        /// </summary>
        public static PluginWeb_ExportResult Started(ExportStatus status)
        {
            PluginWeb_ExportResult pluginWebExportResult = new PluginWeb_ExportResult();
            pluginWebExportResult.ProcessingFile = false;
            pluginWebExportResult.Status = status;
            pluginWebExportResult.WarningsRooms = string.Empty;
            pluginWebExportResult.Message = string.Empty;
            pluginWebExportResult.FileID = string.Empty;
            return pluginWebExportResult;
        }

    }
}
