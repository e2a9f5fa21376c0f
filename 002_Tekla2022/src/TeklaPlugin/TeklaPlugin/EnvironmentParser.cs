/*
 * Maps a configuration string to an Environment value, ignoring case, and falls back to Prod:
 * silently for null or empty text, with a logged error for text that does not parse. The extension
 * overload first reads the string from a client context.
 */
using System;
using Environment = Calbedex.Plugins.Core.RPC.Environment;

internal static class EnvironmentParser
{
    public static Environment ParseEnvironment(string value)
    {
        if (string.IsNullOrEmpty(value))
            return Environment.Prod;

        object obj = null;
        try
        {
            object asEnum = Enum.Parse(typeof(Environment), value, true);
            obj = asEnum;
        }
        catch
        {
        }

        // Enum.Parse also accepts numeric text such as "7", which passes this check even when no
        // named member has that value.
        if (obj is Environment)
        {
            Environment result = (Environment)obj;
            return result;
        }

        Logger.LogError($"Could not parse environment {value}, using default Prod", null);
        return Environment.Prod;
    }

    public static Environment ParseEnvironment(this ClientContext configuration)
    {
        ClientContext config = configuration;
        Environment environment = ParseEnvironment(config.jbl());
        return environment;
    }
}
