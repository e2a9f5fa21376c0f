/*
 * Caches one process-wide plugin configuration in a lazily created singleton and keeps it for a
 * day. Every static getter goes through GetConfig. GetConfig rebuilds the singleton once the day
 * has passed while keeping its environment provider, loads on first use from the environment's
 * chained sources, and returns null when loading fails. The getters then fall back to an empty
 * string, the type default or an empty list. Reinitialize swaps the Lazy, so a custom provider
 * must be set again afterwards.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Calbedex.Plugins.Core.Config;
using Environment = Calbedex.Plugins.Core.RPC.Environment;

internal sealed class RemoteConfigProvider
{
    /// <summary>
    /// For example, a config loaded at 09:00 counts as expired after 09:00 the next day.
    /// </summary>
    private readonly TimeSpan lifetime = TimeSpan.FromDays(1d);
    private Func<Environment> environmentProvider = PluginProvider.GetEnvironment;
    private IPluginConfig config;
    private DateTime expiresAt;
    /// <summary>
    /// Set when loading starts and cleared only when loading fails. After a successful load it
    /// stays true, but GetConfig then skips Load because IsLoaded holds.
    /// </summary>
    private bool isLoading;

    private static Lazy<RemoteConfigProvider> instance = new Lazy<RemoteConfigProvider>(() => (new RemoteConfigProvider()));

    private RemoteConfigProvider()
    { }

    private bool Load()
    {
        if (isLoading)
        {
            return false;
        }

        isLoading = true;

        Environment environment = environmentProvider.Invoke();
        config = CreateConfig(environment);

        // A null config leaves expiresAt unchanged, and the next GetConfig will try again.
        if (config == null)
        {
            isLoading = false;
            return false;
        }

        DateTime now = DateTime.Now;
        expiresAt = now + lifetime;

        Logger.LogInfo(PluginConfigFormatter.ToConfigSummary(config), null);
        Logger.LogInfo($"Loaded plugin {environment} at {now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture)}. Expires at {expiresAt.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture)}", null);
        return true;
    }

    private static RemoteConfigProvider GetInstance() => instance.Value;

    private static IPluginConfig GetConfig()
    {
        if (IsExpired())
        {
            // The provider is captured before Reinitialize discards the instance and is set on the
            // new one, so an override from SetEnvironmentProvider survives expiry.
            Func<Environment> provider = GetInstance().environmentProvider;
            Reinitialize("Time limit reached - releasing resources");
            SetEnvironmentProvider(provider);
        }

        if (IsLoaded())
        {
            return GetInstance().config;
        }
        else if (!GetInstance().Load())
        {
            return null;
        }
        else
        {
            return GetInstance().config;
        }
    }

    public static string GetString(Calbedex.Plugins.Core.Config.PluginConfigKey pluginConfigKey)
    {
        var plugin = GetConfig();
        // A missing config or a null value both turn into an empty string.
        var settingValue = plugin?.GetConfigValue(pluginConfigKey);

        if (settingValue == null)
        {
            settingValue = string.Empty;
        }

        return settingValue;
    }

    public static int GetInt(PluginConfigKey pluginConfigKey)
    {
        var plugin = GetConfig();
        if (plugin == null)
        {
            // Without a config this returns 0, and the bool and double getters below likewise
            // return false and 0.0.
            return default;
        }

        return plugin.GetConfigInt(pluginConfigKey);
    }
    public static bool GetBool(PluginConfigKey pluginConfigKey)
    {
        var plugin = GetConfig();
        if (plugin == null)
        {
            return default;
        }

        return plugin.GetConfigBool(pluginConfigKey);
    }
    public static double GetDouble(PluginConfigKey pluginConfigKey)
    {
        var plugin = GetConfig();
        if (plugin == null)
        {
            return default;
        }

        return plugin.GetConfigDouble(pluginConfigKey);
    }

    public static IReadOnlyList<PluginVersionKey> GetSources()
    {
        var plugin = GetConfig();
        // Items are looked up for the current program type from ValidationState.
        var result = plugin?.GetProgramItems(ValidationState.GetProgramType());

        if (result == null)
        {
            result = new List<PluginVersionKey>();
        }

        return result;
    }

    public static void Reinitialize(string message)
    {
        Logger.LogDebug("Resetting CoreFactory object. " + (string.IsNullOrWhiteSpace(message) ? string.Empty : $"Trigger: {message}"), null);
        // Only the Lazy is replaced. The new instance is created at the next GetInstance, and its
        // provider reverts to PluginProvider.GetEnvironment.
        instance = new Lazy<RemoteConfigProvider>(() => new RemoteConfigProvider());
    }

    public static void SetEnvironmentProvider(Func<Environment> func)
    {
        // Because this goes through GetInstance, it creates the instance if none exists yet.
        GetInstance().environmentProvider = func;
    }

    private static IPluginConfig CreateConfig(Environment environment)
    {
        IChainable httpClient = null;
        // Remote environments build the fetcher chained with the file store, while local ones
        // build them in the reverse order. Any other value gets no source, is logged, and ends
        // with a null config.
        switch (environment)
        {
            case Environment.Prod:
            case Environment.Dev:
            case Environment.DevSds:
            case Environment.Stage:
            case Environment.Regression:
            case Environment.Hotfix:
                httpClient = new RemoteConfigFetcher(environment).Chain(new EnvironmentFileStore(environment));
                break;
            case Environment.Local:
            case Environment.LocalDev:
            case Environment.LocalProd:
                httpClient = new EnvironmentFileStore(environment).Chain(new RemoteConfigFetcher(environment));
                break;
            default:
                Logger.LogInfo($"No HTTP client configured for {environment} environment", null);
                break;
        }

        if (httpClient == null)
        {
            Logger.LogWarning($"Unable to load plugin: no HTTP clients.", null);
            return null;
        }
        else
        {
            return JsonConfigReader.ParseConfig(httpClient.GetChainName());
        }
    }

    /// <summary>
    /// IsValueCreated is checked first, so testing expiry or load state never creates an instance
    /// as a side effect.
    /// </summary>
    private static bool IsExpired() => instance.IsValueCreated && GetInstance().config != null && GetInstance().expiresAt < DateTime.Now;

    public static bool IsLoaded() => instance.IsValueCreated && GetInstance().config != null;
}
