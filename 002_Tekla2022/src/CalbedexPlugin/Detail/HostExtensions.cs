/*
 * Builds a DefaultCadRequest from the shard's ServiceBaseUrl, a DAV URL, an id and the current
 * program type, and decides whether SDS is allowed.
 */
using Calbedex.Plugins.Core.Client.Shared.Models;
using Calbedex.Plugins.Core.Config;
using Calbedex.Plugins.Core.RPC;

internal static class HostExtensions
{
    public static IProjectRepository CreateCadRequest(this ShardInfo shard, string davUrl, LongId id)
    {
        CadProgram cadProgram = ValidationState.GetProgramType();
        return new DefaultCadRequest(shard.ServiceBaseUrl, davUrl, cadProgram, id);
    }

    public static bool IsSdsAllowed()
    {
        // True in Prod whatever the flag says; in any other environment only when the EnableSDS
        // flag is on.
        return ServiceLocator2.GetEnvironment() == Environment.Prod || FeatureFlags.IsEnabled(PluginConfigKey.EnableSDS);
    }
}
