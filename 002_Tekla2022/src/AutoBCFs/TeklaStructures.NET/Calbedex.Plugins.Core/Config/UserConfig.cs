/*
 * Keeps one process-wide user settings object. The static constructor calls InitConfig, which
 * starts from the field defaults, overlays any values found in PluginsUserConfig.xml in the app
 * settings directory, and then writes the file back. Callers read and change settings by passing
 * lambda expressions to GetProperty, SetProperty or GetAndSetProperty, and each successful set
 * saves the whole object to disk at once. Reading and writing go through ConfigSerializer.
 * Exceptions raised while loading, saving, getting or setting are logged with LogFatal and
 * swallowed rather than thrown.
 */
namespace Calbedex.Plugins.Core.Config
{
    using System;
    using System.IO;
    using System.Linq.Expressions;
    using System.Reflection;
    using System.Runtime.InteropServices;
    using System.Xml.Linq;

    using Calbedex.Plugins.Core.Communication.Job;
    using Calbedex.Plugins.Core.Shared;
    using Calbedex.Plugins.Core.Shared.Settings;

    [Serializable]
    [ComVisible(true)]
    public sealed class UserConfig
    {
        private const string USER_CONFIG_FILENAME = "PluginsUserConfig.xml";
        /// <summary>
        /// Shared instance that every static accessor reads and writes; InitConfig replaces it with
        /// a fresh object reloaded from disk.
        /// </summary>
        private static UserConfig _currentConfig;

        // initial values
        private DateTime lastInstalledSimulatorDate;
        private int uploadWindowWidth;
        private int uploadWindowHeight;
        /// <summary>
        /// Field initializers are the values kept when the file is missing or cannot be loaded.
        /// </summary>
        private bool firstTimeOpeningUpload = true;
        private string lastCheckedSimulatorVersion = Constants.SIMULATOR_VERSION;
        private bool showViewsInUI = true;

        /// <summary>
        /// Private, so InitConfig is the only place an instance is created.
        /// </summary>
        private UserConfig()
        {
        }
        
        /// <summary>
        /// Runs before the first use of any static member, so the file is read and rewritten on
        /// first access in each process.
        /// </summary>
        static UserConfig()
        {
            InitConfig();
        }
        
        public bool FirstTimeOpeningUpload
        {
            get => this.firstTimeOpeningUpload;
            set => this.firstTimeOpeningUpload = value;
        }

        public string LastCheckedSimulatorVersion
        {
            get => this.lastCheckedSimulatorVersion;
            set => this.lastCheckedSimulatorVersion = value;
        }

        public DateTime LastInstalledSimulatorDate
        {
            get => this.lastInstalledSimulatorDate;
            set => this.lastInstalledSimulatorDate = value;
        }

        public int UploadWindowWidth
        {
            get => this.uploadWindowWidth;
            set => this.uploadWindowWidth = value;
        }

        public int UploadWindowHeight
        {
            get => this.uploadWindowHeight;
            set => this.uploadWindowHeight = value;
        }

        public bool ShowViewsInUI
        {
            get => this.showViewsInUI;
            set => this.showViewsInUI = value;
        }

        public static void InitConfig()
        {
            string configFilePath = GetConfigFilePath();
            _currentConfig = new UserConfig();

            // When no file exists, the defaults stay in place and the SaveConfig below creates the
            // file.
            if (File.Exists(configFilePath))
            {
                LoadConfig(configFilePath);
            }

            // Saves even after a load, so the file is rewritten from whatever the instance then
            // holds, including after a logged load failure.
            SaveConfig();
        }

        /// <summary>
        /// Returns the value from before the change: with UploadWindowWidth at 600, passing c =&gt;
        /// c.UploadWindowWidth and 800 returns 600, then stores and saves 800.
        /// </summary>
        public static T GetAndSetProperty<T>(Expression<Func<UserConfig, T>> propertyExpression, T newValue)
        {
            var retVal = GetProperty(propertyExpression);
            SetProperty(propertyExpression, newValue);

            return retVal;
        }

        public static void SetProperty<T>(Expression<Func<UserConfig, T>> propertyExpression, T value)
        {
            PropertyInfo propertyInfo = null;

            try
            {
                // Accepts a plain member access such as c => c.ShowViewsInUI, or one wrapped in a
                // conversion (a UnaryExpression, for example when an int property is boxed to
                // object).
                if (propertyExpression.Body is MemberExpression me && me.Member is PropertyInfo pi)
                {
                    propertyInfo = pi;
                }
                else if (propertyExpression.Body is UnaryExpression ue && ue.Operand is MemberExpression me2 && me2.Member is PropertyInfo pi2)
                {
                    propertyInfo = pi2;
                }

                // Any other expression shape leaves propertyInfo null, so nothing is set, saved or
                // logged.
                if (propertyInfo != null)
                {
                    propertyInfo.SetValue(_currentConfig, value);

                    SaveConfig();
                }
            }
            catch (Exception e)
            {
                Logger.LogFatal($"Unable to set property '{value}' for UserConfig. Exception: {e.Message}", e);
            }
        }

        public static T GetProperty<T>(Expression<Func<UserConfig, T>> propertyExpression)
        {
            try
            {
                // The expression is compiled on every call and can be any function of the config,
                // not only a property access.
                T retVal = propertyExpression.Compile().Invoke(_currentConfig);

                return retVal;
            }
            catch (Exception e)
            {
                Logger.LogFatal(
                    $"Unable to retrieve property {nameof(propertyExpression)} for UserConfig. Default value '{default(T)}' for the userConfig property type will be returned.",
                    e);
            }

            // Reached only after a logged failure; the caller gets default(T), for example false
            // or 0.
            return default(T);
        }

        public static void SaveConfig()
        {
            string configFilePath = GetConfigFilePath();

            try
            {
                var serializedUserConfig = new ConfigSerializer().SerializeToXml(_currentConfig, null);

                // FileMode.Create truncates an existing file, so no leftover bytes from a longer
                // previous version remain.
                using (FileStream stream = new FileStream(configFilePath, FileMode.Create))
                {
                    serializedUserConfig.Save(stream);
                }
            }
            catch (Exception e)
            {
                Logger.LogFatal("Unable to save UserConfig. Exception: " + e.Message, e);
            }
        }

        private static void LoadConfig(string configFilePath)
        {
            ConfigSerializer converter = null;
            XDocument xmlDoc = null;

            try
            {
                converter = new ConfigSerializer();

                using (FileStream stream = new FileStream(configFilePath, FileMode.Open))
                {
                    xmlDoc = XDocument.Load(stream);
                }

                // Deserializes into the existing _currentConfig instance, which already holds the
                // field defaults from InitConfig.
                converter.DeserializeXmlToObject(xmlDoc.Root, _currentConfig, null);
            }
            catch (Exception e)
            {
                Logger.LogFatal("Unable to load UserConfig. Exception: " + e.Message, e);
            }
        }

        private static string GetConfigFilePath()
        {
            return Path.Combine(SystemHelpers.GetAppSettingsDirectory(), USER_CONFIG_FILENAME);
        }
    }
}
