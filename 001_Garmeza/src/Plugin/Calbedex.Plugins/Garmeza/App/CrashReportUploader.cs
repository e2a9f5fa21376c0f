using System;
using System.Configuration;
using System.Net;
using System.Text;
using Newtonsoft.Json;

namespace App
{
    /// <summary>
    /// Sends the report of a failed run to the Calbedex service (setting CrashReportUrl), for the application and deploy target that it names.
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
            string address = ConfigurationManager.AppSettings["CrashReportUrl"];
            if (string.IsNullOrEmpty(address))
            {
                return false;
            }

            string body = JsonConvert.SerializeObject(new { application = this.ApplicationName, target = this.TargetKey, report = report });
            for (int attempt = 0; attempt <= this.Retries; attempt++)
            {
                try
                {
                    using (WebClient client = new WebClient())
                    {
                        client.Encoding = Encoding.UTF8;
                        client.Headers[HttpRequestHeader.ContentType] = "application/json";
                        client.UploadString(address, body);
                    }
                    return true;
                }
                catch (WebException ex)
                {
                    Logger.LogError("Crash report upload failed: " + ex.Message, ex);
                }
            }
            return false;
        }
    }
}
