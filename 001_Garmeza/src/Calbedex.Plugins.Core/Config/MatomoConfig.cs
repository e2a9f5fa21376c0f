namespace Calbedex.Plugins.Core.Config
{
    internal class MatomoConfig
    {
        public string MatomoAnalyticsUrl;
        public string MatomoAnalyticsSiteId;
        public string MatomoAnalyticsResourceUrl;
        public double MatomoAnalyticsSampleRate;

        /// <summary>
        /// Check if the plugin is enable to send matomo analytics data.
        /// </summary>
        /// <returns>Check if matomo is enable</returns>
        public static bool IsMatomoEnabled()
        {
            return RemoteConfigProvider.GetBool(PluginConfigKey.EnableMatomo);
        }

        /// <summary>
        /// Get the config for matomo
        /// </summary>
        /// <returns>A class containing the different metadata used when logging analytics via matomo</returns>
        public static MatomoConfig GetMatomoConfig()
        {
            var matomoConfig = new MatomoConfig
            {
                MatomoAnalyticsUrl = RemoteConfigProvider.GetString(PluginConfigKey.MatomoAnalyticsUrl),
                MatomoAnalyticsSiteId = RemoteConfigProvider.GetString(PluginConfigKey.MatomoSiteId),
                MatomoAnalyticsResourceUrl = RemoteConfigProvider.GetString(PluginConfigKey.MatomoAnalyticsResourceUrl),

                MatomoAnalyticsSampleRate = RemoteConfigProvider.GetDouble(PluginConfigKey.MatomoSampleRate)
            };

            return matomoConfig;
        }
    }
}
