/*
 * Keeps plugin feature flags in one shared static instance that is filled from a local XML file,
 * which may first be replaced by a per-environment download. ReadConfig must run before
 * GetProperty, which throws otherwise. ReadConfig resets the instance to defaults, writes a
 * default file if none exists, downloads over that file unless the environment is the local or CI
 * one, and then loads the file. GetProperty runs ReadConfig again with the last environment once
 * the data is more than a day old, except in the local environment. Failures while writing,
 * downloading or loading the file are logged and not rethrown.
 */
using System;
using System.IO;
using System.Linq.Expressions;
using System.Xml.Linq;
using System.Xml.XPath;
using Calbedex.Plugins.Core.RPC;
using System.Net.Http;
using Calbedex.Plugins.Core.Config;
using System.Runtime.InteropServices;
using System.Linq;
using System.Collections.Generic;

namespace Calbedex.Plugins.Core.Config
{
    [Serializable]
    [ComVisible(true)]
    public sealed class PluginConfig
    {
        /// <summary>
        /// Names both the local copy and the last segment of the download address.
        /// </summary>
        private const string PLUGIN_CONFIG_FILENAME = "PluginsConfig-v2.xml";
        /// <summary>
        /// ReadConfig replaces this with a fresh default instance before loading, so values from an
        /// earlier load never carry over.
        /// </summary>
        private static PluginConfig _currentConfig;
        private static DateTime _lastUpdated;
        private static String _lastEnvironment;
        /// <summary>
        /// Set only at the end of ReadConfig and never cleared, so once any read finishes
        /// GetProperty stops throwing.
        /// </summary>
        private static bool _hasEnvironmentBeenSet;

        /// <summary>
        /// Private, so code outside this class cannot call new PluginConfig().
        /// </summary>
        private PluginConfig() { }

        /// <summary>
        /// These initial values are written by GenerateConfigFile and stay in effect when a load
        /// fails.
        /// </summary>
        public bool EnableIFCExport = false;
        public bool EnableSDS = true;
        public bool UseNewUpload = false;

        /// <summary>
        /// Takes a lambda such as c =&gt; c.EnableSDS, compiles it on each call and runs it against
        /// the current instance.
        /// </summary>
        public static T GetProperty<T>(Expression<Func<PluginConfig, T>> propertyExpression)
        {
            if (!CanConfigBeQueriedForProperties())
            {
                throw new InvalidOperationException("Attempted to retrieve a configuration property prior to reading any config");
            }
            // The first lookup after the cut-off runs a full ReadConfig, including any download,
            // synchronously on the calling thread.
            if (HasConfigExpired())
            {
                UpdateConfig();
            }
            try
            {
                return propertyExpression.Compile()(_currentConfig);
            }
            catch (Exception ex)
            {
                // An exception from compiling or running the expression is logged, and the caller
                // gets default(T), for example false for a bool flag.
                AppInfo2.GetLogger().LogMessage(string.Format($"{nameof(PluginConfig)}: Using default value for {nameof(T)} {{0}} {{1}}", nameof(propertyExpression), default(T)), ex, false, true);
            }
            return default(T);
        }

        /// <summary>
        /// Creates the directory if needed and writes a default instance as XML, replacing any
        /// existing file of that name. Returns false after logging if any step throws.
        /// </summary>
        public static bool GenerateConfigFile(string outputPath)
        {
            try
            {
                string directoryPath = outputPath;
                if (!Directory.Exists(directoryPath))
                {
                    Directory.CreateDirectory(directoryPath);
                }
                string outputPathWithFilename = Path.Combine(outputPath, PLUGIN_CONFIG_FILENAME);
                ConfigXmlSerializer rp = new ConfigXmlSerializer();
                XElement xe = rp.WriteValue(new PluginConfig());
                using (FileStream fs = new FileStream(outputPathWithFilename, FileMode.Create, FileAccess.Write, FileShare.None))
                {
                    xe.Save(fs);
                }
                return true;
            }
            catch (Exception e)
            {
                AppInfo2.GetLogger().LogMessage("Failed to save config to path: " + outputPath + ". Error: " + e.Message, e, false, true);
            }
            return false;
        }

        private static void UpdateConfig()
        {
            // Uses the environment from the last ReadConfig, so a refresh re-reads the same
            // source.
            ReadConfig(_lastEnvironment);
        }

        public static void ReadConfig(string environment)
        {
            AppInfo2.GetLogger().LogMessage("Reading config with environment: " + environment, null, false, true);
            // Create an empty config to avoid accessing properties before it has been initialized
            _currentConfig = new PluginConfig();
            // The local file is ensured first so LoadConfig has a file to open even when the
            // download is skipped or fails.
            EnsureLocalConfigExistsOnPath();
            if (environment != PluginPaths.GetAppEnvLocal())
            {
                if (environment != PluginPaths.GetAppEnvCI())
                {
                    DownloadLatestConfigFromAWS(environment);
                }
            }
            LoadConfig();
            // The timestamp and flags are set even when loading failed, so a failed load is not
            // retried until a day later.
            _lastUpdated = DateTime.Now;
            _lastEnvironment = environment;
            _hasEnvironmentBeenSet = true;
        }

        static string GetConfigFilePath()
        {
            return Path.Combine(PluginPaths.GetBaseConfigDirectory(), PLUGIN_CONFIG_FILENAME);
        }

        // Always overwrites the existing config file
        private static void DownloadLatestConfigFromAWS(string environment)
        {
            // A null or empty environment leaves the local file as it is.
            if (string.IsNullOrEmpty(environment))
            {
                AppInfo2.GetLogger().LogMessage("Skipped downloading config with no environment supplied", null, false, true);
                return;
            }
            using (var client = new HttpClient())
            {
                try
                {
                    string url = UrlFormatter.Format("https://plugin-config.example/{0}/{1}", new string[] { environment, PLUGIN_CONFIG_FILENAME });
                    // A transport failure comes out of Result wrapped in an AggregateException and
                    // reaches the general catch. A non-success status throws HttpRequestException
                    // from EnsureSuccessStatusCode and reaches the network catch.
                    HttpResponseMessage response = client.GetAsync(url).Result;
                    response.EnsureSuccessStatusCode();
                    var contentLength = response.Content.Headers.ContentLength;
                    // ContentLength is a nullable long. Only an explicit length of 0 returns here;
                    // a missing header gives null, which is not 0, so the body is still copied.
                    if (contentLength == 0)
                    {
                        AppInfo2.GetLogger().LogMessage("Received empty config from: " + url + ".", null, false, true);
                        return;
                    }
                    string filePath = GetConfigFilePath();
                    using (var contentStream = response.Content.ReadAsStreamAsync().Result)
                    {
                        // FileMode.Create truncates the old file, so the downloaded body replaces
                        // it entirely.
                        using (var fileStream = new FileStream(filePath, FileMode.Create, FileAccess.Write, FileShare.None))
                        {
                            contentStream.CopyTo(fileStream);
                        }
                    }
                    AppInfo2.GetLogger().LogMessage("Downloaded config from.", null, false, true);
                }
                catch (HttpRequestException e)
                {
                    AppInfo2.GetLogger().LogMessage("Network error. Error: " + e.Message, e, false, true);
                }
                catch (Exception e)
                {
                    AppInfo2.GetLogger().LogMessage("Error while downloading file. Error: " + e.Message, e, false, true);
                }
            }
        }

        /// <summary>
        /// Writes a default file only when none exists and keeps any existing one, even an outdated
        /// one.
        /// </summary>
        static void EnsureLocalConfigExistsOnPath()
        {
            if (File.Exists(GetConfigFilePath()))
            {
                return;
            }
            if (GenerateConfigFile(PluginPaths.GetBaseConfigDirectory()))
            {
                return;
            }
            AppInfo2.GetLogger().LogMessage("No Configuration file exists", null, false, true);
        }

        static void LoadConfig()
        {
            try
            {
                string outputPathWithFilename = GetConfigFilePath();
                ConfigXmlSerializer rp = new ConfigXmlSerializer();
                // FileMode.Open throws if the file is missing; the catch logs it and resets the
                // instance to defaults.
                using (FileStream fs = new FileStream(outputPathWithFilename, FileMode.Open))
                {
                    XDocument xdoc = XDocument.Load(fs);
                    // Fills the fresh instance created by ReadConfig from the document root.
                    rp.ReadValue(xdoc.Root, _currentConfig);
                }
                string configLogStr = PluginPaths.GetTextConfigLog(_currentConfig);
                AppInfo2.GetLogger().LogMessage("Loaded config: " + configLogStr, null, false, true);
            }
            catch (Exception ex)
            {
                AppInfo2.GetLogger().LogMessage("Could not load XML config.  Error: " + ex.Message + ".  Skipping", ex, false, true);
                _currentConfig = new PluginConfig(); // Config may have loaded data before XML error was encountered
            }
        }

        private static bool CanConfigExpire()
        {
            if (_lastEnvironment == PluginPaths.GetAppEnvLocal())
            {
                return false;
            }
            return true;
        }

        private static bool HasConfigExpired()
        {
            DateTime now = DateTime.Now;
            // The cut-off is one day before now. If the data was last updated at 09:00, a call at
            // 08:59 the next day keeps it and a call at 09:01 reloads it.
            DateTime minutesAgo = now.AddDays(-1);
            return CanConfigExpire() && _lastUpdated < minutesAgo;
        }

        private static bool CanConfigBeQueriedForProperties()
        {
            return _hasEnvironmentBeenSet;
        }
    }
}
