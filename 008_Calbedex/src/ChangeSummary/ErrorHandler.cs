using System;

namespace ChangeSummary
{
    /// <summary>Reports a failed request of the CAD service to the log and to the user (the wizard pages catch them while loading).</summary>
    internal static class ErrorHandler
    {
        public static void Handle(Exception exception, UploadClient service)
        {
            Logger.ShowError(Logger.LogError(exception.Message, exception), null);
        }
    }
}
