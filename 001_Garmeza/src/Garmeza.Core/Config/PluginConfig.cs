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
        #region Constructor

        private PluginConfig() { }

        #endregion

        #region Public methods

        /// <summary>
        /// Gets the property of the current configuration class.
        /// </summary>
        /// <typeparam name="T">The property value to be returned.</typeparam>
        /// <param name="propertyExpression">The property on the current config class to get.</param>
        /// <returns>The value for this property.</returns>
        /// <remarks>
        /// This compiles the expression on every call, so ensure you don't call it a million times in a loop.
        /// </remarks>
        public static T GetProperty<T>(Expression<Func<PluginConfig, T>> propertyExpression)
        {
            if (!CanConfigBeQueriedForProperties())
            {
                throw new InvalidOperationException("The config file cannot be queried for properties until ReadConfig() has been " +
                    "called and the current environment has been set.");
            }
            if (HasConfigExpired())
            {
                UpdateConfig();
            }
            try
            {
                return propertyExpression.Compile().Invoke(_currentConfig);
            }
            catch (Exception ex)
            {
                ApplicationLogger.GetInstance().DisplayPluginDebug(string.Format("Unable to locate required plugin config property '{0}'. Using default value '{1}'.",
                    ResourceStrings.GetString(1587937624), default(T)), ex, false, true);
            }
            return default(T);
        }

        /// <summary>
        /// Generates a blank config file in the specified folder.
        /// This is useful for generating a new default config file after adding new values to the schema.
        /// </summary>
        /// <param name="outputPath">The folder to save the blank config file to.</param>
        /// <returns>True if the file generated successfully, otherwise false.</returns>
        public static bool GenerateConfigFile(string outputPath)
        {
            try
            {
                string directoryPath = outputPath;
                if (!Directory.Exists(directoryPath))
                {
                    Directory.CreateDirectory(directoryPath);
                }
           
                string generatedFilePath = Path.Combine(outputPath, PLUGIN_CONFIG_FILENAME);

                ConfigXmlSerializer serializer = new ConfigXmlSerializer();
                PluginConfig config = new PluginConfig();
                XElement rootElement = serializer.StoreElementContent(config, null);

                using (FileStream reader = new FileStream(generatedFilePath, System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.None))
                {
                    rootElement.Save(reader);
                }
                return true;
            }

            catch (Exception ex)
            {
                ApplicationLogger.GetInstance().DisplayPluginDebug("Failed to create PluginsConfig.xml file at " + outputPath + ". Exception message: " + ex.Message, ex, false, true);
            }
            return false;
        }

        #endregion

        #region Private Methods

        private static void UpdateConfig()
        {
            ReadConfig(_lastEnvironment);
        }

        public static void ReadConfig(string environment)
        {
            ApplicationLogger.GetInstance().DisplayPluginDebug("Reading plugin config for environment: " + environment, null, false, true);
            _currentConfig = new PluginConfig();

            //check if we have a locally saved config (either from Calbedex Folder or TempFolder)
            //if we don't then write out a blank config file in the temp folder for the calbedex folder to download into
            EnsureLocalConfigExistsOnPath();

            //if we aren't using the hardcoded local config then download the latest file
            if (environment != ResourceStrings.GetString(1587937749) &&
                environment != ResourceStrings.GetString(1587937697))
            {
                DownloadLatestConfigFromAWS(environment);
            }

            LoadConfig();

            _lastUpdated = DateTime.Now;
            _lastEnvironment = environment;
            _hasEnvironmentBeenSet = true;
        }

        /// <summary>
        /// Gets the full path and filename for our Plugin config file.
        /// </summary>
        private static string GetConfigFilePath()
        {
            return Path.Combine(AppDataPaths.GetCalbedexTempFolder(), PLUGIN_CONFIG_FILENAME);
        }

        private static void DownloadLatestConfigFromAWS(string environment)
        {
            //Check environment exists as a string
            if (string.IsNullOrEmpty(environment))
            {
                ApplicationLogger.GetInstance().DisplayPluginDebug("Config environment is not set, unable to download config file.", null, false, true);
                return;
            }

            using (HttpClient client = new HttpClient())
            {
                try
                {
                    string url = PathCombiner.Combine(ResourceStrings.GetString(1587937287), new string[] { environment, PLUGIN_CONFIG_FILENAME });
                    HttpResponseMessage response = client.GetAsync(url).Result;
                    response.EnsureSuccessStatusCode();

                    //check the downloaded file is non-zero
                    long? contentLength = response.Content.Headers.ContentLength;
                    if (contentLength == 0)
                    {
                        ApplicationLogger.GetInstance().DisplayPluginDebug("Config file downloaded with 0 bytes. Downloaded from:\r\n" + url + ResourceStrings.GetString(1587937413), null, false, true);
                        return;
                    }

                    //save the result to the temporary folder
                    string filePath = GetConfigFilePath();
                    using (Stream streamToReadFrom = response.Content.ReadAsStreamAsync().Result)
                    using (Stream streamToWriteTo = new FileStream(filePath, System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.None))
                    {
                        streamToReadFrom.CopyTo(streamToWriteTo);
                    }

                    ApplicationLogger.GetInstance().DisplayPluginDebug("Downloaded latest config from AWS.", null, false, true);
                }
                catch (HttpRequestException ex)
                {
                    ApplicationLogger.GetInstance().DisplayPluginDebug("HttpRequestException exception was thrown while attempted to download config from AWS."
                        + " Error: " + ex.Message, ex, false, true);
                }
                catch (Exception ex)
                {
                    ApplicationLogger.GetInstance().DisplayPluginDebug("Exception was thrown while attempted to download config from AWS. Error: " + ex.Message, ex, false, true);
                }
            }
        }

        /// <summary>
        /// Checks we have a valid config file in the temp folder, either a downloaded one, a custom one, or a generated blank one.
        /// </summary>
        private static void EnsureLocalConfigExistsOnPath()
        {
            // check config exists and if not then create a blank one
            if (!File.Exists(GetConfigFilePath()))
            {
                // try to generate blank file at temp folder location
                if (!GenerateConfigFile(AppDataPaths.GetCalbedexTempFolder()))
                {
                    ApplicationLogger.GetInstance().DisplayPluginDebug("Unable to find or generate a valid PluginConfig.xml file.", null, false, true);
                }
            }
        }

        /// <summary>
        /// Load the config from an xml file into memory. This should already have already been downloaded from Calbedex.
        /// </summary>
        private static void LoadConfig()
        {
            try
            {
                string configFilePath = GetConfigFilePath();
                ConfigXmlSerializer xmlRepresenter = new ConfigXmlSerializer();
                using (FileStream filestream = new FileStream(configFilePath, FileMode.Open))
                {
                    XDocument doc = XDocument.Load(filestream);
                    xmlRepresenter.LoadElementContent(doc.Root, _currentConfig, null);
                }

                string xml = AppDataPaths.SerializeToString(_currentConfig);
                ApplicationLogger.GetInstance().DisplayPluginDebug("Updating plugin config" + xml, null, false, true);
            }

            catch (Exception ex)
            {
                ApplicationLogger.GetInstance().DisplayPluginDebug("An error occured while trying to load "
                    + ex.Message + ". Config will be created with default values.", ex, false, true);
                _currentConfig = new PluginConfig();
            }
        }

        private static bool CanConfigExpire()
        {
            return _lastEnvironment != ResourceStrings.GetString(1587937749)
                    ? true //cannot expire for dev config as it is hardcoded
                    : false;
        }

        private static bool HasConfigExpired()
        {
            //check if the timespan has passed and our environment is not set to dev
            var currentTime = DateTime.Now;
            var expiryTime = currentTime.AddDays(-1);
            return CanConfigExpire() && _lastUpdated < expiryTime;
        }

        private static bool CanConfigBeQueriedForProperties()
        {
            // Use this method to handle any scenarios where we want to invalidate usage of the config.
            return _hasEnvironmentBeenSet;
        }

        #endregion

        #region Config Variables

        private const string PLUGIN_CONFIG_FILENAME = "PluginsConfig-v2.xml";

        public bool EnableSDS = true;
        public bool EnableIFCExport = false;

        public bool UseNewUpload = false; 

        #endregion
        #region Fields

        private static PluginConfig _currentConfig; // Always points to the most recently loaded config
        private static DateTime _lastUpdated;
        private static string _lastEnvironment;
        private static Boolean _hasEnvironmentBeenSet = false;
        #endregion
    }
}
