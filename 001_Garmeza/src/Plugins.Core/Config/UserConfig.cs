using System;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Xml.Linq;
using System.IO;

namespace Calbedex.Plugins.Core.Config
{
    [Serializable()]
    [ComVisible(true)]
    public sealed class UserConfig
    {
        private const string USER_CONFIG_FILENAME = "PluginsUserConfig.xml";

        private static UserConfig _currentConfig;

        private UserConfig() { }

        /// <summary>
        /// When a user starts a cad application and then uploads plugins they will get a notification
        /// that they need to restart. To avoid having that notification each time they open one of the plugins
        /// This config saves the date for the last time we installed the plugins in the current iteration
        /// </summary>
        public DateTime LastInstalledSimulatorDate { get; set; }
        /// <summary>
        /// Saves whether the plugins are about to do their first upload.
        /// </summary>
        public bool FirstTimeOpeningUpload { get; set; } = true;
        /// <summary>
        /// Defines the width of the upload windows
        /// </summary>
        public int UploadWindowWidth { get; set; }
        /// <summary>
        /// Defines the height of the upload window
        /// </summary>
        public int UploadWindowHeight { get; set; }
        /// <summary>
        /// Contains the last checked version of the latest calbedex simulator in order to limit the amount of request we make to the version endpoint
        /// </summary>
        public string LastCheckedSimulatorVersion { get; set; } = "1.0.0.0";
        /// <summary>
        /// Determines whether to show the views in the plugin UI.
        /// </summary>
        public bool ShowViewsInUI { get; set; } = true;

        static UserConfig()
        {
            InitConfig();
        }

        public static void InitConfig()
        {
            var configFilePath = GetConfigFilePath();

            _currentConfig = new UserConfig();
            if (File.Exists(configFilePath)){
                LoadConfig(configFilePath);
            }

            SaveConfig();
        }

        public static T GetAndSetProperty <T>(Expression<Func<UserConfig, T>> propertyExpression, T newValue)
        {
            var oldValue = GetProperty(propertyExpression);
            SetProperty(propertyExpression, newValue);
            return oldValue;
        }

        public static void SetProperty<T>(Expression<Func<UserConfig, T>> propertyExpression, T value)
        {
            PropertyInfo propertyInfo = null;
            try
            {
                if (propertyExpression.Body is MemberExpression expression)
                {
                    // The property expression have one level, for example 'c => c.BooleanProperty' or 'c => c.StrProperty'
                    if (expression.Member is PropertyInfo info)
                    {
                        propertyInfo = info;
                    }
                }
                else if (propertyExpression.Body is UnaryExpression unaryExpression
                         && unaryExpression.Operand is MemberExpression memberExpression
                         && memberExpression.Member is PropertyInfo _propertyInfo)
                {
                    propertyInfo = _propertyInfo;
                }

                if (propertyInfo != null)
                {
                    propertyInfo.SetValue(_currentConfig, value);
                    SaveConfig();
                }
            }
            catch (Exception e)
            {
                Logger.LogError($"Could not set value '{value}'. Error: {e.Message}.", e);
            }
        }

        public static T GetProperty<T>(Expression<Func<UserConfig, T>> propertyExpression)
        {
            try
            {
                var delegatePropExp = propertyExpression.Compile();
                return delegatePropExp.Invoke(_currentConfig);
            }
            catch (Exception e)
            {
                Logger.LogError($"Could not get value from property '{nameof(propertyExpression)}'. Returning '{default(T)}'.", e);
            }
            return default(T);
        }

        /// <summary>
        /// Save the config to an xml file.
        /// </summary>
        public static void SaveConfig()
        {
            var configFilePath = GetConfigFilePath();

            try
            {
                var intoClassSerializer = new XElementSerializer();
                var element = intoClassSerializer.ToElement(_currentConfig, (XElement)null);

                using (FileStream fs = new FileStream(configFilePath, FileMode.Create))
                {
                    element.Save(fs);
                }
            }
            catch (Exception e)
            {
                Logger.LogError("Failed to save config to file. " + e.Message, e);
            }
        }

        /// <summary>
        /// Load config from xml file.
        /// </summary>
        /// <param name="configFilePath">The path to the xml file to load</param>
        private static void LoadConfig(string configFilePath)
        {
            try
            {
                var intoClassSerializer = new XElementSerializer();
                System.Xml.Linq.XDocument document;
                using (FileStream fs = new FileStream(configFilePath, FileMode.Open))
                {
                    document = XDocument.Load(fs);
                }

                intoClassSerializer.Populate(document.Root, _currentConfig, null);
            }
            catch (Exception e)
            {
                Logger.LogError("Failed to read config from file. " + e.Message, e);
            }
        }

        /// <summary>
        /// Get the path to the user config file.
        /// </summary>
        /// <returns>Return the path to the user config file</returns>
        private static string GetConfigFilePath()
        {
            return Path.Combine(SystemHelpers.GetAppSettingsDirectory(), USER_CONFIG_FILENAME);
        }
    }
}
