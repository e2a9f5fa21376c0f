/*
 * Turns text into an RPC environment by matching member names case-insensitively, with Prod as the
 * fallback for empty or unmatched input.
 */
using System;

internal static class EnvironmentParser {
    public static Calbedex.Plugins.Core.RPC.Environment Parse(string value) {
        if (string.IsNullOrEmpty(value)) {
            return Calbedex.Plugins.Core.RPC.Environment.Prod;
        }
        object parsed = null;
        try {
            // Parse errors are swallowed. A numeric string still parses to that value, even if no
            // member has that name.
            parsed = Enum.Parse(typeof(Calbedex.Plugins.Core.RPC.Environment), value, true);
        } catch {
        }
        if (parsed is Calbedex.Plugins.Core.RPC.Environment environment) {
            return environment;
        }
        Logger.LogWarning(ResourceStrings.LookupString(-337351533) + value + ResourceStrings.LookupString(-337351433), null);
        return Calbedex.Plugins.Core.RPC.Environment.Prod;
    }

    public static Calbedex.Plugins.Core.RPC.Environment Parse(this MessageEventArgs args) {
        return Parse(args.GetMessage());
    }
}
