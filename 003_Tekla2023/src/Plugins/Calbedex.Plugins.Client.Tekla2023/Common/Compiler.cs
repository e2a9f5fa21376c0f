/*
 * Extension helpers: one builds a SessionState from the descriptor's base URL, the session id, the
 * notifier and the program type read from ValidationState.
 */
#pragma warning disable CS1591

using Calbedex.Plugins.Core.Client.Shared.Models;
using Calbedex.Plugins.Core.Config;

internal static class ServiceExtensions
{
    public static IProjectService CreateSyncJob(
        this ServiceDescriptor caller, string sessionId, LongId notifier)
    {
        CadProgram cadProgram = ValidationState.GetProgramType();
        return new SessionState(caller.ServiceBaseUrl, sessionId,
            cadProgram, notifier);
    }

    public static bool IsSdsEnabled()
    {
        // True in Prod whatever the config says; in other environments the EnableSDS build config
        // flag decides.
        return Flags2.GetCurrentEnvironment() == Calbedex.Plugins.Core.RPC.Environment.Prod || ConfigStore.IsBuildConfigEnabled(PluginConfigKey.EnableSDS);
    }
}
