/*
 * Loads a file's text, strips two resource-defined substrings and wraps the rest in a
 * resource-defined prefix and suffix. A missing file returns an empty string; a read error is
 * logged with the path and also returns an empty string.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.IO.Compression;
using System.Linq.Expressions;
using System.Net.Http;
using System.Runtime.CompilerServices;

internal static class FileTextReader
{
	public static string LoadTextContent(string path)
	{
		try
		{
			if (!File.Exists(path))
			{
				return string.Empty;
			}
			string text = File.ReadAllText(path);
			text = text.Replace(ResourceStrings.LookupString(-337353250), string.Empty);
			text = text.Replace(ResourceStrings.LookupString(-337353677), string.Empty);
			return ResourceStrings.LookupString(-337353705) + text + ResourceStrings.LookupString(-337353724);
		}
		catch (Exception ex)
		{
			Logger.LogError(ResourceStrings.LookupString(-337353606) + path + ResourceStrings.LookupString(-337353642), ex);
		}
		return string.Empty;
	}
}
