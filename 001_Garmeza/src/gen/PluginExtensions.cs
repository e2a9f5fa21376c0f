/*
 * Plugin helpers: one packs a shard's service URL, an event name, the current CAD program type and
 * an id into SessionEventData; the other decides whether SDS is switched on.
 */
using Calbedex.Plugins.Core.Client.Shared.Models;
using Calbedex.Plugins.Core.Config;

internal static class PluginExtensions
{
	public static IProjectRepository ToEvent(this ShardInfo shard, string name, LongId id)
	{
		CadProgram program = ValidationState.GetProgramType();
		return new SessionEventData(shard.ServiceBaseUrl, name, program, id);
	}

	public static bool IsSdsEnabled()
	{
		// Production always enables SDS; in any other environment the EnableSDS remote-config flag
		// decides, and because || short-circuits, the flag is read only outside production.
		return PluginProvider.GetEnvironment() == Calbedex.Plugins.Core.RPC.Environment.Prod || RemoteConfigProvider.GetBool(PluginConfigKey.EnableSDS);
	}
}
