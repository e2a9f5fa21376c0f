/*
 * Reads the Matomo analytics settings out of ConfigStore: one static check says whether analytics
 * is enabled, and a factory copies the URL, site id, resource URL and sample rate into a new
 * MatomoConfig.
 */
namespace Calbedex.Plugins.Core.Config
{
    internal class MatomoConfig
    {
        public string MatomoAnalyticsUrl;

        public string MatomoAnalyticsSiteId;

        public string MatomoAnalyticsResourceUrl;

        public double MatomoAnalyticsSampleRate;

        public static bool IsMatomoEnabled()
        {
            return ConfigStore.GetBoolValue(PluginConfigKey.EnableMatomo);
        }

        /// <summary>
        /// Each call reads the store again and builds a fresh instance; it does not check
        /// IsMatomoEnabled itself.
        /// </summary>
        public static MatomoConfig GetMatomoConfig()
        {
            return new MatomoConfig()
            {
                MatomoAnalyticsUrl = ConfigStore.GetStringValue(PluginConfigKey.MatomoAnalyticsUrl),
                MatomoAnalyticsSiteId = ConfigStore.GetStringValue(PluginConfigKey.MatomoSiteId),
                MatomoAnalyticsResourceUrl = ConfigStore.GetStringValue(PluginConfigKey.MatomoAnalyticsResourceUrl),
                MatomoAnalyticsSampleRate = ConfigStore.GetDoubleValue(PluginConfigKey.MatomoSampleRate)
            };
        }
    }
}
