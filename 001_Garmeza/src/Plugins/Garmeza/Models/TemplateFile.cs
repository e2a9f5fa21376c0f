/*
 * Finds a template file in a subfolder beside the executing assembly, copies it into a given
 * directory, and deletes that copy on Dispose. LocateTemplate must run first, because CopyTo reads
 * TemplatePath.
 */
using System;
using System.IO;
using System.Reflection;

/// <summary>
/// Locates a template file beside the assembly and copies it into a directory.
/// Disposing deletes the copy.
/// </summary>
public sealed class TemplateFile : IDisposable
{
	private string _copiedPath;
	public string TemplatePath;

	private void DeleteCopy()
	{
		try
		{
			// File.Exists returns false for a null path, so disposing before any copy does
			// nothing.
			if (File.Exists(_copiedPath))
			{
				File.Delete(_copiedPath);
			}
		}
		catch (Exception exception)
		{
			Logger.LogError(ResourceStrings.LookupString(-337299157), exception);
		}
	}

	public void LocateTemplate()
	{
		string fileName = ResourceStrings.LookupString(-337299178);
		string assemblyPath = Assembly.GetExecutingAssembly().Location;
		// Cuts the assembly location at the last occurrence of a separator string to get its
		// directory.
		string assemblyDirectory = assemblyPath.Remove(assemblyPath.LastIndexOf(ResourceStrings.LookupString(-337368036), StringComparison.Ordinal));
		string templatePath = Path.Combine(assemblyDirectory, Path.Combine(ResourceStrings.LookupString(-337299083), fileName));
		if (!File.Exists(templatePath))
		{
			throw new FileNotFoundException(ResourceStrings.LookupString(-337299089) + templatePath);
		}
		TemplatePath = templatePath;
	}

	public void CopyTo(string directory)
	{
		try
		{
			if (Directory.Exists(directory))
			{
				_copiedPath = Path.Combine(directory, Path.GetFileName(TemplatePath));
				// An existing file is kept and its path still recorded, so Dispose deletes it too.
				if (File.Exists(_copiedPath))
				{
					return;
				}
				File.Copy(TemplatePath, _copiedPath);
				return;
			}
			throw new IOException(ResourceStrings.LookupString(-337299009) + directory);
		}
		catch (IOException exception)
		{
			// I/O failures, including a missing target directory, are logged and not rethrown.
			Logger.LogError(ResourceStrings.LookupString(-337299040), exception);
			BasePointHelper.ConsumeArgs(new string[] { exception.Message });
		}
	}

	public void Dispose()
	{
		DeleteCopy();
		_copiedPath = null;
	}
}
