/*
 * Flattens an ExportResult into the shape sent to the web layer: the status is copied, texts are
 * resolved to strings and progress is wrapped in a new PluginWeb_ProcessingProgressInfo.
 */
using System;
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
            PluginWeb_ExportResult pluginWeb_ExportResult = this;
            // A missing Target or a null text both give an empty Message.
            string message = result.Target?.GetText();
            if (message == null)
            {
                message = string.Empty;
            }
            pluginWeb_ExportResult.Message = message;
            this.FileID = result.Message;
            this.ProcessingFile = result.IsSuccessful;
            // Shares the Details dictionary reference rather than copying it.
            this.ValidationErrors = result.Details;
            PluginWeb_ExportResult pluginWeb_ExportResult1 = this;
            PluginWeb_ProcessingProgressInfo pluginWebProcessingProgressInfo = new PluginWeb_ProcessingProgressInfo();
            OptionalSelection processingProgressInfo = result.Options;
            // Progress text falls back to empty when Options, its Selection or the text is null.
            string str = null;
            if (processingProgressInfo != null)
            {
                str = processingProgressInfo.Selection?.GetText();
            }
            if (str == null)
            {
                str = string.Empty;
            }
            pluginWebProcessingProgressInfo.Text = str;
            // Percent is null when Options is null, and otherwise takes Options.Index.
            pluginWebProcessingProgressInfo.Percent = result.Options?.Index;
            pluginWeb_ExportResult1.ProcessingProgressInfo = pluginWebProcessingProgressInfo;
        }
    }
}
