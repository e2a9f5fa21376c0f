using System;
using System.Net.Http;

namespace App
{
    /// <summary>
    /// Sends the report of a failed run to the error-report service of the deploy target (its address is the target's key),
    /// through the service's generated client ApiClient.
    /// </summary>
    internal sealed class CrashReportUploader
    {
        private readonly string ApplicationName;
        private readonly string TargetKey;
        private readonly int Retries;

        public CrashReportUploader(string applicationName, string targetKey, int retries)
        {
            this.ApplicationName = applicationName;
            this.TargetKey = targetKey;
            this.Retries = retries;
        }

        /// <summary>
        /// Posts the report; a failed post is retried as often as given and then only logged.
        /// </summary>
        /// <param name="report"></param>
        /// <returns>True when the service took the report.</returns>
        public bool Upload(string report)
        {
            ErrorReport errorReport = new ErrorReport { ClientType = this.ApplicationName, Reason = report, CreationTimeUtc = DateTimeOffset.UtcNow };
            for (int attempt = 0; attempt <= this.Retries; attempt++)
            {
                try
                {
                    using (HttpClient httpClient = new HttpClient())
                    {
                        new ApiClient(this.TargetKey, httpClient).ProcessRequest(errorReport);
                    }
                    return true;
                }
                catch (Exception ex)
                {
                    Logger.LogError("Crash report upload failed: " + ex.Message, ex);
                }
            }
            return false;
        }
    }
}
