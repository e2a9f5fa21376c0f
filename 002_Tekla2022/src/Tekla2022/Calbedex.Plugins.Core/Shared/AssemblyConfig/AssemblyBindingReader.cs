/*
 * Deserializes config text into Root and flattens the runtime assembly-binding sections of every
 * configuration entry. It keeps one PluginInfo per assembly name, holding the public key token and
 * the redirect's new version. Any exception is logged and not rethrown, so callers get whatever
 * entries were gathered before the failure, possibly none.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Calbedex.Plugins.Core.Shared.AssemblyConfig;

/// <summary>
/// Parses XML from app.config that defines dependent assemblies with AssemblyIdentity (PublicKeyToken) and version.
/// Returns the dependent assemblies by name with their public key token and redirected version.
/// </summary>
internal static class AssemblyBindingReader
{
    public static Dictionary<string, PluginInfo> ReadAssemblyBindings(string configContent)
    {
        var result = new Dictionary<string, PluginInfo>();
        try
        {
            Root root;
            using (var reader = new StringReader(configContent))
            {
                var serializer = new XmlSerializer(typeof(Root));
                root = (Root)serializer.Deserialize(reader);
            }

            // Null configuration entries and entries without runtime bindings are filtered out
            // here instead of throwing later.
            var assemblyBindings = root.Configuration
                .Where(c => c?.Runtime?.AssemblyBindings != null)
                .SelectMany(c => c.Runtime.AssemblyBindings)
                .ToList();

            foreach (var binding in assemblyBindings)
            {
                foreach (var dependent in binding.DependentAssembly)
                {
                    if (dependent?.AssemblyIdentity == null)
                        continue;

                    var name = dependent.AssemblyIdentity?.Name;
                    var publicKeyToken = dependent.AssemblyIdentity?.PublicKeyToken;
                    // Only the redirect's NewVersion is used. A malformed string makes the Version
                    // constructor throw, which ends the whole parse in the catch block.
                    var version = !string.IsNullOrEmpty(dependent.BindingRedirect?.NewVersion)
                        ? new System.Version(dependent.BindingRedirect.NewVersion) : null;

                    // Entries missing a name, a token or a redirect version are dropped without
                    // logging.
                    if (!string.IsNullOrEmpty(name) && !string.IsNullOrEmpty(publicKeyToken) && version != null)
                    {
                        if (result.ContainsKey(name))
                        {
                            Logger.LogError($"Dependency {name} already exists - using latest.", null);
                            if (result[name].Version < version)
                            {
                                result[name] = new PluginInfo(publicKeyToken, version);
                            }
                        }
                        else
                        {
                            Logger.LogDebug($"Setting version {version} for {name}.", null);
                            result.Add(name, new PluginInfo(publicKeyToken, version));
                        }
                    }
                }
            }
        }
        catch (System.Exception ex)
        {
            // Log but do not throw
            Logger.LogFatal("Error parsing app.config for assemblies", ex);
        }
        return result;
    }
}
