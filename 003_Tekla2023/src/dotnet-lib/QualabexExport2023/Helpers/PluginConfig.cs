/*
 * Holds plugin settings in one static instance that is filled from an XML file in the current
 * module's folder. ReadConfig must run first: it resets to defaults and creates a default file if
 * none exists. For environments other than dev and prod it downloads a fresh copy, then loads the
 * file into the shared instance. GetProperty reads values through a lambda and reloads with the
 * last environment once the data is over a day old, except in dev. Errors while generating,
 * downloading or parsing the file are caught and logged, leaving the local file or defaults in
 * use.
 */
using System.IO;
using System.Net.Http;
using System.Reflection;
using System.Linq.Expressions;
using System;
using System.Xml.Linq;

namespace Calbedex.Plugins.Core.Config
{
    [Serializable()]
    [System.Runtime.InteropServices.ComVisible(true)]
    public sealed class PluginConfig
    {
        private const string PLUGIN_CONFIG_FILENAME = "PluginsConfig-v2.xml";
        /// <summary>
        /// Replaced by a new instance on every ReadConfig; null until ReadConfig has run.
        /// </summary>
        private static PluginConfig _currentConfig;
        private static DateTime _lastUpdated;
        /// <summary>
        /// UpdateConfig reloads with this value, and CanConfigExpire compares it with the dev name.
        /// </summary>
        private static string _lastEnvironment;
        /// <summary>
        /// Set only at the end of ReadConfig, so GetProperty throws until one ReadConfig call has
        /// finished.
        /// </summary>
        private static bool _hasEnvironmentBeenSet;
        /// <summary>
        /// These initial values are what GenerateConfigFile writes out and what LoadConfig falls
        /// back to on error.
        /// </summary>
        public bool EnableSDS = true;
        public bool EnableIFCExport = false;
        public bool UseNewUpload = false;

        private PluginConfig() { }

        /// <summary>
        /// Attempts to get the value for the given property on the current plugin configuraton instance.
        /// </summary>
        /// <typeparam name="T">Type of the property value in the configuration.</typeparam>
        /// <param name="propertyExpression">
        /// Lambda expression pointing to the property to lookup on the current plugin configuration.
        /// Example usage: PluginConfig.GetProperty(config => config.someProperty)
        /// </param>
        /// <returns>Value of the given property, or the default value of its type if it cannot be read.</returns>
        public static T GetProperty<T>(Expression<Func<PluginConfig, T>> propertyExpression)
        {
            if (!CanConfigBeQueriedForProperties())
            {
                throw new InvalidOperationException("Plugins Configuration Environment Variable Not Set");
            }

            // Example: loaded Monday 09:00 and queried Tuesday 09:01, _lastUpdated is earlier than
            // now minus one day, so the file is reloaded before the read.
            if (HasConfigExpired())
            {
                UpdateConfig();
            }

            try
            {
                // The expression is compiled on every call; any exception it throws, such as a
                // null reference inside the lambda, is logged and yields default(T).
                return propertyExpression.Compile()(_currentConfig);
            }
            catch (Exception noReferenceException)
            {
                Logger.GetInstance().Log(String.Format("Value does not exist in the configuration file for propety with expression {0}. Returning default value: {1}.", propertyExpression.Body, default(T)), noReferenceException, false, true);
                return default(T);
            }
        }

        /// <summary>
        /// Creates the folder if needed and writes a freshly constructed instance, so the file
        /// holds the field initialiser values; returns false after logging any exception.
        /// </summary>
        public static bool GenerateConfigFile(string outputPath)
        {
            try
            {
                string configDirectory = outputPath;
                if (!Directory.Exists(configDirectory))
                {
                    Directory.CreateDirectory(configDirectory);
                }
                string configPath = Path.Combine(outputPath, PLUGIN_CONFIG_FILENAME);
                XmlSerializationWriter xmlSerializationWriter = new XmlSerializationWriter();
                PluginConfig defaultConfig = new PluginConfig();
                XElement newConfigXml = xmlSerializationWriter.Write(defaultConfig);
                // FileMode.Create overwrites an existing file of the same name.
                using (FileStream outputStream = new FileStream(configPath, FileMode.Create, FileAccess.Write, FileShare.None))
                {
                    newConfigXml.Save(outputStream);
                }
                return true;
            }
            catch (Exception e)
            {
                Logger.GetInstance().Log("Unable to generate config file to " + outputPath + Environment.NewLine + "Error message: " + e.Message, e, false, true);
            }

            return false;
        }

        private static void UpdateConfig()
        {
            ReadConfig(_lastEnvironment);
        }

        public static void ReadConfig(string environment)
        {
            Logger.GetInstance().Log("Updating current configuration to: " + environment);
            // A fresh instance is taken before loading so values from the previous environment
            // cannot remain.
            _currentConfig = new PluginConfig();
            EnsureLocalConfigExistsOnPath();
            // Only environments other than dev and prod download; a failed download still leaves
            // the existing local file for LoadConfig.
            if (environment != Resource.ENV_DEV_NAME) //Dev always uses local config, no need to download anything
            {
                //If the environment is production we always assume the file is up-to-date
                if (environment != Resource.ENV_PROD_NAME)
                {
                    DownloadLatestConfigFromAWS(environment);
                }
            }
            LoadConfig();
            // These are set after loading, so a load that falls back to defaults still counts as a
            // completed read.
            _lastUpdated = DateTime.Now;
            _lastEnvironment = environment;
            _hasEnvironmentBeenSet = true;
        }

        private static string GetConfigFilePath()
        {
            string currentModulePath = Utils.GetCurrentModulePath();
            return Path.Combine(currentModulePath, PLUGIN_CONFIG_FILENAME);
        }

        /// <summary>
        /// Blocks on the async calls through .Result; the URL is the resource template filled with
        /// the environment and file name.
        /// </summary>
        private static void DownloadLatestConfigFromAWS(string environment)
        {
            if (string.IsNullOrEmpty(environment))
            {
                Logger.GetInstance().Log("Unknown config environment, no fetching updates");
                return;
            }

            using (HttpClient client = new HttpClient())
            {
                try
                {
                    string url = String.Format(Resource.DEV_CONFIG_URL, environment, PLUGIN_CONFIG_FILENAME);

                    HttpResponseMessage response = client.GetAsync(url).Result;
                    // A non-success status throws HttpRequestException, which the first catch
                    // logs, leaving the local file unchanged.
                    response.EnsureSuccessStatusCode();
                    long? contentLength = response.Content.Headers.ContentLength;
                    // A missing Content-Length header gives null, which is not 0, so the download
                    // goes ahead.
                    if (contentLength == 0)
                    {
                        Logger.GetInstance().Log("Failed to download config file " + url + " Config file could not be found.");
                        return;
                    }

                    string filePath = GetConfigFilePath();
                    using (Stream contentStream = response.Content.ReadAsStreamAsync().Result)
                    using (Stream fileStream = new FileStream(filePath, FileMode.Create, FileAccess.Write, FileShare.None))
                    {
                        contentStream.CopyTo(fileStream);
                    }

                    Logger.GetInstance().Log("Configuration updated.");
                }
                catch (HttpRequestException noMatchException)
                {
                    Logger.GetInstance().Log("Error executing request, most likely cause is missing/wrong configuration file. " + noMatchException.Message, noMatchException, false, true);
                }
                catch (Exception e)
                {
                    Logger.GetInstance().Log("Failed to download config file, using last stored values. " + e.Message, e, false, true);
                }
            }
        }

        /// <summary>
        /// Gives LoadConfig a file to open on first run; if generation fails, LoadConfig's own
        /// catch restores defaults.
        /// </summary>
        private static void EnsureLocalConfigExistsOnPath()
        {
            if (!File.Exists(GetConfigFilePath()))
            {
                if (!GenerateConfigFile(Utils.GetCurrentModulePath()))
                {
                    Logger.GetInstance().Log("Failed to generate local configuration file");
                }
            }
        }

        private static void LoadConfig()
        {
            try
            {
                string configFilePath = GetConfigFilePath();
                // The same serializer type does the reading; Read fills the existing
                // _currentConfig instead of returning a new one.
                XmlSerializationWriter xmlSerializationReader = new XmlSerializationWriter();
                using (FileStream configReader = new FileStream(configFilePath, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    XDocument configXml = XDocument.Load(configReader);
                    xmlSerializationReader.Read(configXml.Root, _currentConfig);
                }

                string config = Utils.Object2String(_currentConfig);
                Logger.GetInstance().Log("Current configuration is: " + config);
            }
            catch (Exception e)
            {
                Logger.GetInstance().Log("Failed to read configuration ." + e.Message + ". Reverting to defaults.", e, false, true);
                // Discards any partly filled instance so all fields are back at their initial
                // values.
                _currentConfig = new PluginConfig();
            }
        }

        private static bool CanConfigExpire()
        {
            //If the environment is development we always assume the file is up-to-date
            return _lastEnvironment != Resource.ENV_DEV_NAME;
        }

        private static bool HasConfigExpired()
        {
            DateTime now = System.DateTime.Now;
            DateTime expireTimestamp = now.AddDays(-1);

            // Both conditions must hold, so dev never reloads, whatever its age.
            return CanConfigExpire() && _lastUpdated < expireTimestamp;
        }

        private static bool CanConfigBeQueriedForProperties()
        {
            return _hasEnvironmentBeenSet;
        }
    }
}
