using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Xml.Linq;

namespace Calbedex.Plugins.Core.Config;

[Serializable]
[ComVisible(true)]
public sealed class UserConfig
{
    private const string USER_CONFIG_FILENAME = "PluginsUserConfig.xml";
    private static UserConfig _currentConfig;

    /// <remarks>
    /// This is only needed so that it can be constructed and deserialized by the xml builder class.
    /// </remarks>
    private UserConfig()
    {
    }

    static UserConfig()
    {
        InitConfig();
    }

    public bool FirstTimeOpeningUpload { get; set; } = true;

    public string LastCheckedSimulatorVersion { get; set; } = "0.0.0";

    public DateTime LastInstalledSimulatorDate { get; set; } = DateTime.MinValue;

    public int UploadWindowWidth { get; set; }

    public int UploadWindowHeight { get; set; }

    public bool ShowViewsInUI { get; set; } = true;

    /// <summary>
    /// Creates the initial config file if it doesn't exist and reads the persisted values from it if it does.
    /// </summary>
    public static void InitConfig()
    {
        var configFilePath = GetConfigFilePath();
        _currentConfig = new UserConfig();

        // If the config file exists, we simply read it and parse into the named settings to deserialize it.
        if (File.Exists(configFilePath))
        {
            LoadConfig(configFilePath);
        }

        // Write the current config back to the file.
        SaveConfig();
    }

    /// <summary>
    /// Gets the value from a specific config setting, and sets it to use a new value.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="propertyExpression"></param>
    /// <param name="newValue"></param>
    /// <returns>The current (before the new value is set) config setting value</returns>
    public static T GetAndSetProperty<T>(System.Linq.Expressions.Expression<Func<UserConfig, T>> propertyExpression, T newValue)
    {
        var currentValue = GetProperty(propertyExpression);
        SetProperty(propertyExpression, newValue);
        return currentValue;
    }

    public static void SetProperty<T>(System.Linq.Expressions.Expression<Func<UserConfig, T>> propertyExpression, T value)
    {
        try
        {
            PropertyInfo propertyToSet = null;

            // Attempt to get the property info directly
            if (propertyExpression.Body is System.Linq.Expressions.MemberExpression memberExpression &&
                memberExpression.Member is PropertyInfo directProperty)
            {
                propertyToSet = directProperty;
            }
            // Otherwise check whether the body is unary, and then if the unary operand is a member expression
            else if (propertyExpression.Body is System.Linq.Expressions.UnaryExpression unaryExpression &&
                     unaryExpression.Operand is System.Linq.Expressions.MemberExpression unaryMemberExpression &&
                     unaryMemberExpression.Member is PropertyInfo unaryProperty)
            {
                propertyToSet = unaryProperty;
            }

            if (propertyToSet != null)
            {
                propertyToSet.SetValue(_currentConfig, value);
                SaveConfig();
            }
        }
        catch (Exception ex)
        {
            Logger.LogError($"Attempting to set Config to value '[{value}]' caused an exception: {ex.Message}", ex);
        }
    }

    public static T GetProperty<T>(System.Linq.Expressions.Expression<Func<UserConfig, T>> propertyExpression)
    {
        T foundValue;
        try
        {
            // Compile the expression lambda and then invoke it using the static instance
            foundValue = propertyExpression.Compile().Invoke(_currentConfig);
        }
        catch (Exception ex)
        {
            Logger.LogError(string.Format("Reading Config '{0}' caused an exception, returning default value '{1}'", "UserConfig", default(T)), ex);

            // Exception caught, return default value
            return default;
        }

        return foundValue;
    }

    /// <summary>
    /// Saves the current config file values to disk.
    /// </summary>
    public static void SaveConfig()
    {
        var configFilePath = GetConfigFilePath();
        try
        {
            // Serialize the config to file on change
            var bc = new ValueConverterBase();
            var xmlRoot = bc.ComposeXml(_currentConfig, null);

            // Save file to disk.
            using (var fs = new FileStream(configFilePath, FileMode.Create))
            {
                xmlRoot.Save(fs);
            }
        }
        catch (Exception e)
        {
            Logger.LogError("Attempting to save local plugin config caused an exception: " + e.Message + ".", e);
        }
    }

    private static void LoadConfig(string configFilePath)
    {
        try
        {
            var bd = new ValueConverterBase();

            // Load file from disk.
            using (var fs = new FileStream(configFilePath, FileMode.Open))
            {
                var loadedXml = XDocument.Load(fs);
                bd.BuildObject(loadedXml.Root, _currentConfig, null);
            }
        }
        catch (Exception e)
        {
            Logger.LogError("Attempting to load local plugin config caused an exception: " + e.Message + ".", e);
        }
    }

    private static string GetConfigFilePath()
    {
        var dataFolderPath = AppDataPaths.GetLocalPersistentDataFolder();
        return Path.Combine(dataFolderPath, USER_CONFIG_FILENAME);
    }
}
