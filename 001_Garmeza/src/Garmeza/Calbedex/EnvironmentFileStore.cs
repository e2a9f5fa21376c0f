/*
 * Serves a settings text kept in one file per environment, found in the app settings directory
 * under the lowercased environment name plus a looked-up suffix. When the file is missing or
 * blank, the text of the IChainable attached through Chain is first written into it and then read
 * back. With nothing attached, a warning is logged and null returned.
 */
using System;
using System.IO;
using Environment = Calbedex.Plugins.Core.RPC.Environment;

internal sealed class EnvironmentFileStore : IChainable
{
    private readonly string filePath;

    private IChainable fallback;

    public EnvironmentFileStore(Environment environment)
    {
        string key = environment.ToString().ToLowerInvariant() + ResourceStrings.LookupString(-337365361);
        filePath = Path.Combine(SystemHelpers.GetAppSettingsDirectory(), key);
    }

    public string GetChainName()
    {
        if (!File.Exists(filePath) || string.IsNullOrWhiteSpace(File.ReadAllText(filePath)))
        {
            if (fallback != null)
            {
                Logger.LogWarning(ResourceStrings.LookupString(-337365263) + filePath + ResourceStrings.LookupString(-337366738), null);
                // No return here: control falls through and re-reads the file just written, and
                // because CopyFrom only logs a failed write, the blank check below still catches
                // that case.
                CopyFrom(fallback);
            }
            else
            {
                Logger.LogWarning(ResourceStrings.LookupString(-337365263) + filePath + ResourceStrings.LookupString(-337364304), null);
                return null;
            }
        }

        var settings = File.ReadAllText(filePath);
        if (string.IsNullOrWhiteSpace(settings))
        {
            Logger.LogWarning(ResourceStrings.LookupString(-337366770), null);
            return null;
        }

        return settings;
    }

    public IChainable Chain(IChainable otherSettings)
    {
        // IsChainEnd is true exactly when fallback is set, so a store that already has its own
        // fallback is refused and the caller gets null instead of this.
        if (otherSettings.IsChainEnd())
        {
            Logger.LogWarning(ResourceStrings.LookupString(-337365313), null);
            return null;
        }

        fallback = otherSettings;
        return this;
    }

    public bool IsChainEnd()
    {
        return fallback != null;
    }

    private void CopyFrom(IChainable otherSettings)
    {
        try
        {
            var path = filePath;
            string settings = otherSettings.GetChainName();

            File.WriteAllText(path, settings);
        }
        catch (Exception ex)
        {
            Logger.LogWarning(ResourceStrings.LookupString(-337366712), ex);
        }
    }
}
