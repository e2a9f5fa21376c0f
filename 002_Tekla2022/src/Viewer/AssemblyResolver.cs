/*
 * Installs AppDomain hooks. One logs each non-dynamic assembly as it loads. The other, registered
 * only if a binding file beside the executing assembly yields entries, redirects failed loads of
 * listed names to the bound version in that folder. The binding dictionary is read once in
 * Initialize and captured by the resolve handler, so Initialize must run before the loads it
 * should catch. An empty directory or file content, or any exception, is logged as fatal and
 * leaves only the logging hook in place.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

internal static class AssemblyResolver
{
    public static void Initialize()
    {
        AppDomain.CurrentDomain.AssemblyLoad += (sender, args) =>
        {
            // Errors while logging are swallowed so the load that raised the event is not
            // disturbed.
            try
            {
                if (args.LoadedAssembly != null)
                {
                    AssemblyName loadedName = args.LoadedAssembly.GetName();
                    // Dynamic assemblies have no file on disk, so only loaded-from-file assemblies
                    // are logged with their location.
                    if (!args.LoadedAssembly.IsDynamic)
                    {
                        Logger.LogInfo(string.Format(StringPool.GetString(744399742), loadedName.Name, loadedName.Version, args.LoadedAssembly.Location), null);
                    }
                }
            }
            catch
            {
            }
        };

        try
        {
            string directory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            if (string.IsNullOrEmpty(directory))
            {
                Logger.LogFatal(StringPool.GetString(744399189), null);
                return;
            }

            string bindingFilePath = Path.Combine(directory, StringPool.GetString(744399232));
            if (string.IsNullOrEmpty(bindingFilePath))
            {
                Logger.LogFatal(StringPool.GetString(744399274), null);
                return;
            }

            string content = FileContentLoader.LoadCleanedText(bindingFilePath);
            if (string.IsNullOrEmpty(content))
            {
                Logger.LogFatal(StringPool.GetString(744402452), null);
                return;
            }

            Dictionary<string, PluginInfo> bindings = AssemblyBindingReader.ReadAssemblyBindings(content);
            // With no entries, no resolve handler is registered.
            if (bindings.Any())
            {
                RegisterResolver(bindings);
            }
        }
        catch (Exception ex)
        {
            Logger.LogFatal(StringPool.GetString(744402558), ex);
        }
    }

    private static void RegisterResolver(Dictionary<string, PluginInfo> bindings)
    {
        try
        {
            AppDomain.CurrentDomain.AssemblyResolve += (sender, args) =>
            {
                AssemblyName requested = new AssemblyName(args.Name);
                PluginInfo binding;
                // Names absent from the binding file get null, which leaves resolution to other
                // handlers or the default failure.
                if (!bindings.TryGetValue(requested.Name, out binding))
                {
                    Logger.LogDebug(StringPool.GetString(744399756) + requested?.Name + StringPool.GetString(744399839), null);
                    return null;
                }

                try
                {
                    Logger.LogDebug(string.Format(StringPool.GetString(744399861), requested?.Name, requested?.Version, binding?.Version), null);
                    // The requested identity is rewritten to the bound version and invariant
                    // culture. Its public key token is taken from an AssemblyName parsed from a
                    // pooled prefix plus the binding's name.
                    requested.Version = binding.Version;
                    requested.SetPublicKeyToken(new AssemblyName(StringPool.GetString(744398892) + binding.Name).GetPublicKeyToken());
                    requested.CultureInfo = CultureInfo.InvariantCulture;

                    string directory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                    if (string.IsNullOrWhiteSpace(directory))
                    {
                        throw new FileNotFoundException(StringPool.GetString(744398933));
                    }

                    // The file is found by simple name plus a pooled suffix in the executing
                    // assembly's folder; the path alone picks the file.
                    Assembly assembly = Assembly.LoadFrom(Path.Combine(directory, requested.Name) + StringPool.GetString(744398999));
                    Logger.LogInfo(string.Format(StringPool.GetString(744398986), args.Name, requested.Version), null);
                    return assembly;
                }
                catch (Exception ex)
                {
                    // Any failure returns null from the handler, so the original load fails in the
                    // usual way instead of throwing here.
                    Logger.LogFatal(string.Format(StringPool.GetString(744399098), requested.Name, binding.Version), ex);
                    return null;
                }
            };
        }
        catch (Exception ex)
        {
            Logger.LogFatal(StringPool.GetString(744402622), ex);
        }
    }
}
