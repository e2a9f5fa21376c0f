/*
 * Keeps plugin settings as a static snapshot that refreshes itself lazily. ReadConfig must run
 * first: it starts from a default instance, makes sure a local XML file exists, may overwrite that
 * file with a downloaded copy for the given environment, then loads the file into the snapshot and
 * records the environment and time. GetProperty refuses to answer until that has happened. It
 * re-reads the config when the snapshot is more than a day old, then applies the caller's lambda
 * to the snapshot. Read and parse failures are logged and fall back to defaults instead of
 * throwing.
 */
using System;
using System.IO;
using System.Linq.Expressions;
using System.Net.Http;
using System.Runtime.InteropServices;
using System.Xml.Linq;

namespace Calbedex.Plugins.Core.Config
{
    [Serializable]
    [ComVisible(true)]
    public sealed class PluginConfig
    {
        #region Properties

        /// <summary>
        /// These initialisers are the values GenerateConfigFile writes and the values left in place
        /// when LoadConfig falls back to a new instance.
        /// </summary>
        public bool EnableIFCExport = false;
        public bool UseNewUpload = false;
        public bool EnableSDS = true;
        #endregion

        #region Constants

        private const string PLUGIN_CONFIG_FILENAME = "PluginsConfig-v2.xml";
        private const string NO_VALUE_EXCEPTION_MESSAGE = "No config value could be read for environment {0}. Returning default value {1}.";
        private const string AWS_ENVIRONMENT = "AWS";
        private const string ENV_NONE = "None";
        private const string ENV_PEERINGTEST = "PeeringTest";
        private const string CONFIG_DOWNLOAD_URL = "https://plugins-config.example/{0}/{1}";

        #endregion

        #region Fields

        /// <summary>
        /// The snapshot GetProperty reads; each ReadConfig call replaces it.
        /// </summary>
        private static PluginConfig _currentConfig;
        /// <summary>
        /// Time of the last ReadConfig, compared against a one-day window in HasConfigExpired.
        /// </summary>
        private static DateTime _lastUpdated;
        /// <summary>
        /// The environment given to the last ReadConfig, reused by UpdateConfig when the snapshot
        /// is refreshed.
        /// </summary>
        private static string _lastEnvironment;
        /// <summary>
        /// Set only at the end of ReadConfig, and never cleared, so it gates every GetProperty
        /// call.
        /// </summary>
        private static bool _hasEnvironmentBeenSet;

        #endregion

        #region Constructors

        /// <summary>
        /// Private, so instances are only created inside this class.
        /// </summary>
        private PluginConfig()
        {
        }

        #endregion

        #region Public Methods
        public static T GetProperty<T>(Expression<Func<PluginConfig, T>> propertyExpression)
        {
            if (!CanConfigBeQueriedForProperties())
                throw new InvalidOperationException("Config cannot be queried before it has been correctly initialised." +
                    " Use the ConfigExtension.InitialiseConfig method.");

            // The refresh runs on the calling thread before the lambda is evaluated, so a stale
            // snapshot is replaced synchronously, including any download.
            if (HasConfigExpired())
                UpdateConfig();

            try
            {
                // The expression is compiled on every call. For example, GetProperty(c =>
                // c.EnableSDS) returns the snapshot's current EnableSDS value.
                var desiredProperty = propertyExpression.Compile().Invoke(_currentConfig);
                return desiredProperty;
            }
            catch (Exception e)
            {
                Diagnostics2.GetInstance().Log(string.Format(NO_VALUE_EXCEPTION_MESSAGE,
                                                             AWS_ENVIRONMENT,
                                                             default(T)), e, false, true);
                // Callers get default(T), such as false for a bool, not the field's own initial
                // value.
                return default(T);
            }
        }

        private static void UpdateConfig()
        {
            ReadConfig(_lastEnvironment);
        }

        public static void ReadConfig(string environment)
        {
            Diagnostics2.GetInstance().Log("Reading config: " + environment, null, false, true);

            // The snapshot is replaced before loading, so LoadConfig fills a new instance rather
            // than the previous one.
            _currentConfig = new PluginConfig();

            // Ensures LoadConfig has a file to open even when no download happens.
            EnsureLocalConfigExistsOnPath();

            // "None" and "PeeringTest" use only the local file. A null environment does reach the
            // download, where it is rejected.
            if (environment != ENV_NONE && environment != ENV_PEERINGTEST)
                DownloadLatestConfigFromAWS(environment);

            LoadConfig();

            // This is recorded even if the download or load fell back to defaults, so a failed
            // read is not retried until the day has passed.
            _lastUpdated = DateTime.Now;
            _lastEnvironment = environment;
            _hasEnvironmentBeenSet = true;
        }

        public static bool GenerateConfigFile(string outputPath)
        {
            try
            {
                var directory = outputPath;

                if (!Directory.Exists(directory))
                    Directory.CreateDirectory(directory);

                var configFileName = Path.Combine(outputPath, PLUGIN_CONFIG_FILENAME);
                var serializer = new XmlConfigSerializer();
                // Only a newly constructed instance is serialized, so the generated file holds
                // just the field initialisers.
                var config = new PluginConfig();
                var configXML = serializer.Serialize(config, null);

                using (var fileStream = new FileStream(configFileName,
                                                       FileMode.Create,
                                                       FileAccess.Write,
                                                       FileShare.None))
                {
                    configXML.Save(fileStream);
                }

                return true;
            }
            catch (Exception ex)
            {
                Diagnostics2.GetInstance().Log("Error generating config file on path: " + outputPath + ". Exception: "
                    + ex.Message,
                                               ex, false, true);
                // This reports failure instead of throwing; EnsureLocalConfigExistsOnPath only
                // logs it.
                return false;
            }
        }

        private static string GetConfigFilePath()
        {
            return Path.Combine(ConfigPaths.GetConfigPath(), PLUGIN_CONFIG_FILENAME);
        }

        private static void DownloadLatestConfigFromAWS(string environment)
        {
            if (string.IsNullOrEmpty(environment))
            {
                Diagnostics2.GetInstance().Log("Environment not specified. Config wasn't updated.", null, false, true);
                return;
            }

            using (var httpClient = new HttpClient())
            {
                try
                {
                    var url = UrlBuilder.FormatUrl(CONFIG_DOWNLOAD_URL, new[] { environment, PLUGIN_CONFIG_FILENAME });
                    // Blocks on the asynchronous call; a non-success status throws an
                    // HttpRequestException on the next line.
                    var response = httpClient.GetAsync(url).Result;
                    response.EnsureSuccessStatusCode();

                    var contentLength = response.Content.Headers.ContentLength;

                    // Only an explicit Content-Length of zero counts as empty; a missing header
                    // (null) goes on to the copy.
                    if (contentLength == 0)
                    {
                        Diagnostics2.GetInstance().Log("Retrieved config file at " + url + " was empty. Pulling local config instead.", null, false, true);
                        return;
                    }

                    var configFilePath = GetConfigFilePath();

                    using (var webStream = response.Content.ReadAsStreamAsync().Result)
                    using (var fileStream = new FileStream(configFilePath, FileMode.Create, FileAccess.Write, FileShare.None))
                    {
                        webStream.CopyTo(fileStream);
                    }

                    Diagnostics2.GetInstance().Log("Config file was successfully updated.", null, false, true);
                }
                catch (HttpRequestException hre)
                {
                    // After a logged failure the local file is left unchanged and LoadConfig reads
                    // it as before.
                    Diagnostics2.GetInstance().Log("Failed getting config from AWS URL. Exception message: " + hre.Message, hre, false, true);
                }
                catch (Exception ex)
                {
                    Diagnostics2.GetInstance().Log("Error updating plugin config, skipping. Exception: " + ex.Message, ex, false, true);
                }
            }
        }

        private static void EnsureLocalConfigExistsOnPath()
        {
            // A file is generated only when it is missing; an existing file is never regenerated
            // here.
            if (!File.Exists(GetConfigFilePath()))
                if (!GenerateConfigFile(ConfigPaths.GetConfigPath()))
                    Diagnostics2.GetInstance().Log("Could not generate local config, even when it is missing", null, false, true);
        }

        private static void LoadConfig()
        {
            try
            {
                var filePath = GetConfigFilePath();
                var serializer = new XmlConfigSerializer();
                XDocument configFile;

                // FileMode.Open throws if the file is absent, and the catch below handles that.
                using (var fs = new FileStream(filePath, FileMode.Open))
                {
                    configFile = XDocument.Load(fs);
                    serializer.Deserialize(configFile.Root, _currentConfig, null);
                }

                var test = ConfigPaths.DescribeConfig(_currentConfig);
                Diagnostics2.GetInstance().Log("Plugin config updated: " + test, null, false, true);

            }
            catch (Exception ex)
            {
                Diagnostics2.GetInstance().Log("Error updating plugin config, loading defaults." +
                    "\nException: " + ex.Message + ". ", ex, false, true);
                // After any read or parse error, the snapshot holds only the field initialisers.
                _currentConfig = new PluginConfig();
            }
        }

        private static bool CanConfigExpire()
        {
            // A snapshot loaded for "None" never expires, so it stays until ReadConfig is called
            // again.
            return _lastEnvironment != ENV_NONE;
        }

        private static bool HasConfigExpired()
        {
            var now = DateTime.Now;
            // Example: if the last update was at 09:00 Monday, a query at 09:01 Tuesday gives
            // dayAgo 09:01 Monday; 09:00 is earlier, so the config has expired.
            var dayAgo = now.AddDays(-1);

            return CanConfigExpire() && _lastUpdated < dayAgo;
        }

        private static bool CanConfigBeQueriedForProperties()
        {
            return _hasEnvironmentBeenSet;
        }

        #endregion
    }
}
