/*
 * Reads analytics settings from FeatureFlags. IsMatomoEnabled returns the boolean stored under
 * EnableMatomo. GetMatomoConfig builds a new instance holding the URL, site ID, resource URL and
 * sample rate. Every call queries the flags again and caches nothing.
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
            return FeatureFlags.GetBool(PluginConfigKey.EnableMatomo);
        }

        public static MatomoConfig GetMatomoConfig()
        {
            var matomoConfig = new MatomoConfig();
            matomoConfig.MatomoAnalyticsUrl = FeatureFlags.GetString(PluginConfigKey.MatomoAnalyticsUrl);
            matomoConfig.MatomoAnalyticsSiteId = FeatureFlags.GetString(PluginConfigKey.MatomoSiteId);
            matomoConfig.MatomoAnalyticsResourceUrl = FeatureFlags.GetString(PluginConfigKey.MatomoAnalyticsResourceUrl);
            matomoConfig.MatomoAnalyticsSampleRate = FeatureFlags.GetDouble(PluginConfigKey.MatomoSampleRate);
            return matomoConfig;
        }
    }
}
