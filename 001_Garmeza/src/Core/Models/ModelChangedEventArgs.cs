/*
 * Event data for model changes: saved and modified flags, the ExportJob and a message.
 */
using System;

public sealed class ModelChangedEventArgs : EventArgs {
    public bool IsSaved;
    public bool IsModified;
    public ExportJob Model;
    public string Message;
}
