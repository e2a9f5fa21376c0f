/*
 * Loads assembly binding rules from a configuration file next to the executing assembly and uses
 * them to redirect failed assembly loads. Initialize first attaches a handler that logs every
 * non-dynamic assembly as it loads, then reads the file, parses it into a map keyed by simple
 * assembly name, and registers a resolve handler only if that map has entries. When the runtime
 * cannot find an assembly, the handler looks up its simple name and loads the file of that name
 * from the executing assembly's directory. Every failure is logged, and null is returned so that
 * normal resolution failure continues.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

internal static class AssemblyLoader
{
	public static void Initialize()
	{
		// Attached before any configuration check, so load logging still works when the binding
		// file is missing or empty; the empty catch keeps a logging error from escaping into the
		// runtime's load event.
		AppDomain.CurrentDomain.AssemblyLoad += (object sender, AssemblyLoadEventArgs args) =>
		{
			AssemblyName assemblyName = default(AssemblyName);
			try
			{
				if (args.LoadedAssembly != null)
				{
					AssemblyName name = args.LoadedAssembly.GetName();
					assemblyName = name;
					// Dynamic assemblies are skipped because they have no file location to report.
					if (!args.LoadedAssembly.IsDynamic)
					{
						Logger.LogDebug(string.Format(ResourceStrings.LookupString(-337352612), assemblyName.Name, assemblyName.Version, args.LoadedAssembly.Location), null);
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
				Logger.LogError(ResourceStrings.LookupString(-337352073), null);
				return;
			}
			string configPath = Path.Combine(directory, ResourceStrings.LookupString(-337352030));
			if (string.IsNullOrEmpty(configPath))
			{
				Logger.LogError(ResourceStrings.LookupString(-337352056), null);
				return;
			}
			string content = FileTextReader.LoadTextContent(configPath);
			if (string.IsNullOrEmpty(content))
			{
				Logger.LogError(ResourceStrings.LookupString(-337353418), null);
				return;
			}
			Dictionary<string, PluginInfo> references = AssemblyBindingReader.ReadAssemblyBindings(content);
			// An empty map registers no resolver, so unresolved loads then fail in the runtime's
			// usual way.
			if (Enumerable.Any(references))
			{
				RegisterResolver(references);
			}
		}
		catch (Exception ex)
		{
			Logger.LogError(ResourceStrings.LookupString(-337353380), ex);
		}
	}

	private static void RegisterResolver(Dictionary<string, PluginInfo> references)
	{
		try
		{
			ResolveEventHandler resolveEventHandler = (object sender, ResolveEventArgs args) =>
			{
				AssemblyName assemblyName = new AssemblyName(args.Name);
				// Only the simple name is matched, so every version and culture of a listed
				// assembly is redirected; for names not in the map it returns null and leaves
				// resolution to other handlers.
				if (!references.TryGetValue(assemblyName.Name, out PluginInfo reference))
				{
					Logger.LogTrace(ResourceStrings.LookupString(-337352530) + assemblyName?.Name + ResourceStrings.LookupString(-337352451), null);
					return null;
				}
				try
				{
					Logger.LogTrace(string.Format(ResourceStrings.LookupString(-337352489), assemblyName?.Name, assemblyName?.Version, reference != null ? reference.Version : null), null);
					// Version, token and culture are rewritten here, but only Name forms the path
					// passed to LoadFrom; the rewritten Version shows up in the debug log below.
					assemblyName.Version = reference.Version;
					assemblyName.SetPublicKeyToken(new AssemblyName(ResourceStrings.LookupString(-337351922) + reference.Name).GetPublicKeyToken());
					assemblyName.CultureInfo = System.Globalization.CultureInfo.InvariantCulture;
					string directoryName = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
					if (string.IsNullOrWhiteSpace(directoryName))
					{
						throw new FileNotFoundException(ResourceStrings.LookupString(-337351817));
					}
					Assembly result = Assembly.LoadFrom(Path.Combine(directoryName, assemblyName.Name) + ResourceStrings.LookupString(-337351755));
					Logger.LogDebug(string.Format(ResourceStrings.LookupString(-337351768), args.Name, assemblyName.Version), null);
					return result;
				}
				catch (Exception innerException)
				{
					// Any exception, including the missing-directory case thrown above, is logged
					// with the configured version, and null is returned.
					Logger.LogError(string.Format(ResourceStrings.LookupString(-337351720), assemblyName.Name, reference.Version), innerException);
					return null;
				}
			};
			AppDomain.CurrentDomain.AssemblyResolve += resolveEventHandler;
		}
		catch (Exception ex)
		{
			Logger.LogError(ResourceStrings.LookupString(-337353316), ex);
		}
	}
}
