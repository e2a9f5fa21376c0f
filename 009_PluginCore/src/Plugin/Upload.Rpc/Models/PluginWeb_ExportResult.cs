/*
 * Carries the outcome of an export through three factories that differ only in which fields they
 * fill. Success always sets Status to SUCCESS with an empty Message. Failed takes any status and
 * message from the caller. Started keeps the caller's status and empties every string.
 */
using System.Diagnostics.CodeAnalysis;

namespace PluginCore.Upload.RPC.Models
{
	internal class PluginWeb_ExportResult
	{
		public ExportStatus Status;
		public string Message;
		public string WarningsRooms;
		public string FileID;
		public bool ProcessingFile;

		/// <summary>
		/// FileID defaults to an empty string rather than null; the attribute only silences a
		/// naming analyzer.
		/// </summary>
		public static PluginWeb_ExportResult Success(string warningsRooms, [SuppressMessage("ReSharper", "InconsistentNaming")] bool processingFile = false, string fileID = "")
		{
			return new PluginWeb_ExportResult
			{
				Status = ExportStatus.SUCCESS, //When the export has all being done for the selected files
				FileID = fileID,
				Message = string.Empty,
				WarningsRooms = warningsRooms,
				ProcessingFile = processingFile
			};
		}

		/// <summary>
		/// Status is not checked, so callers may pass any ExportStatus, including SUCCESS.
		/// </summary>
		public static PluginWeb_ExportResult Failed(ExportStatus status, string message, string warningsRooms, bool processingFile = false, string fileID = "")
		{
			return new PluginWeb_ExportResult
			{
				Status = status, //When the export has failed for one view , and can t be proced
				FileID = fileID,
				Message = message,
				WarningsRooms = warningsRooms,
				ProcessingFile = processingFile
			};
		}

		public static PluginWeb_ExportResult Started(ExportStatus status)
		{
			return new PluginWeb_ExportResult
			{
				Status = status,
				FileID = string.Empty,
				Message = string.Empty,
				WarningsRooms = string.Empty,
				ProcessingFile = false
			};
		}
	}
}
