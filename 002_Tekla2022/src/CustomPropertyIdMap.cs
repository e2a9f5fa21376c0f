/*
 * Gives each custom property name its own integer id, counting down from just below the lowest
 * CustomPropertyId enum value so new ids never overlap enum members. The same name always returns
 * the same id within the process.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calbedex.Plugins.Core.Upload.Dialog.Properties;

internal static class CustomPropertyIdMap
{
	private static readonly Dictionary<string, int> PropertyIds = new Dictionary<string, int>();

	private static int _nextId = GetLowestId();

	public static int GetPropertyId(string name)
	{
		// Lower-casing the key makes "Width" and "width" share one id.
		string key = name.ToLowerInvariant();
		if (PropertyIds.TryGetValue(key, out int existingId))
		{
			return existingId;
		}
		// Example: if the lowest enum value is -5, the first new name gets -6 and the next -7.
		int id = _nextId - 1;
		_nextId = id;
		PropertyIds.Add(key, id);
		return id;
	}

	private static int GetLowestId()
	{
		return (int)Enum.GetValues(typeof(CustomPropertyId)).Cast<CustomPropertyId>().Min();
	}
}
