/*
 * Converts an ExportResult into a flat result object, copying status, message text, validation
 * errors and progress details field by field.
 */
using System.Collections.Generic;

namespace Calbedex.Plugins.Core.Upload.RPC.Models
{
	internal class PluginWeb_ExportResult
	{
		public ExportStatus Status;

		public string Message;

		public string WarningsRooms;

		public string FileID;

		public bool ProcessingFile;

		public Dictionary<string, string> ValidationErrors;

		public PluginWeb_ProcessingProgressInfo ProcessingProgressInfo;

		public PluginWeb_ExportResult(ExportResult result)
		{
			this.Status = result.Status;
			this.Message = result.File?.ToPlainText() ?? string.Empty;
			this.FileID = result.ErrorMessage;
			this.ProcessingFile = result.IsCompleted;
			this.ValidationErrors = result.Properties;
			// Progress info is always created. With no Options, Text is empty and Percent is null,
			// and Message likewise falls back to empty when File is null.
			this.ProcessingProgressInfo = new PluginWeb_ProcessingProgressInfo
			{
				Text = (result.Options?.Message?.ToPlainText() ?? string.Empty),
				Percent = result.Options?.LineNumber
			};
		}
	}
}
