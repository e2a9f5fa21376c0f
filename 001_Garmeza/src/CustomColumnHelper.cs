/*
 * Builds custom column records from a build property and keeps a caller-owned list of them keyed
 * by property definition master id. The list can be added to only when no entry shares that id,
 * cleared of every entry with the id, or have its first match replaced in place. Each operation
 * first builds a fresh column from the property, and ids are compared as long values.
 */
using Calbedex.Plugins.Core.Upload.RPC.Models;
using System;
using System.Collections.Generic;
using System.Linq;

internal static class CustomColumnHelper
{
	/// <summary>
	/// A null width becomes 100, and the property label fills both MatchName and Name.
	/// </summary>
	internal static PluginWeb_CustomColumn CreateCustomColumn(BuildProperty property, int? columnWidth)
	{
		return new PluginWeb_CustomColumn
		{
			ColumnWidth = columnWidth ?? 100,
			MatchName = property.GetLabel(),
			ValueType = property.GetDataKind(),
			Name = property.GetLabel(),
			Types = property.GetChildren(),
			PropertyDefinitionMasterId = property.GetContent()
		};
	}
	internal static bool TryAddColumn(List<PluginWeb_CustomColumn> columns, BuildProperty property, int? columnWidth)
	{
		// A null width becomes 200 here, before CreateCustomColumn's own default of 100 can apply.
		PluginWeb_CustomColumn column = CreateCustomColumn(property, new int?(columnWidth ?? 200));
		// An empty list always accepts the column; any existing id match leaves the list unchanged
		// and returns false.
		if (Enumerable.All(columns, (PluginWeb_CustomColumn existing) => (long)existing.PropertyDefinitionMasterId != (long)column.PropertyDefinitionMasterId))
		{
			columns.Add(column);
			return true;
		}
		return false;
	}
	internal static bool TryRemoveColumn(List<PluginWeb_CustomColumn> columns, BuildProperty property)
	{
		// The width does not matter, because the column is built only to get its id for matching.
		PluginWeb_CustomColumn column = CreateCustomColumn(property, new int?(200));
		if (Enumerable.All(columns, (PluginWeb_CustomColumn existing) => (long)existing.PropertyDefinitionMasterId != (long)column.PropertyDefinitionMasterId))
		{
			return false;
		}
		// Every column with the id is removed, so duplicates added elsewhere all go.
		columns.RemoveAll((PluginWeb_CustomColumn existing) => (long)existing.PropertyDefinitionMasterId == (long)column.PropertyDefinitionMasterId);
		return true;
	}
	internal static bool TryReplaceColumn(List<PluginWeb_CustomColumn> columns, BuildProperty property)
	{
		PluginWeb_CustomColumn column = CreateCustomColumn(property, new int?(200));
		if (Enumerable.All(columns, (PluginWeb_CustomColumn existing) => (long)existing.PropertyDefinitionMasterId != (long)column.PropertyDefinitionMasterId))
		{
			return false;
		}
		// Only the first match is replaced, and the index cannot be -1 because the check above
		// found a match.
		int index = columns.FindIndex((PluginWeb_CustomColumn existing) => (long)existing.PropertyDefinitionMasterId == (long)column.PropertyDefinitionMasterId);
		columns[index] = column;
		return true;
	}
	internal static Calbedex.Plugins.Core.Client.Build.Models.PririLor.BoxPropertyDropdownEntry CreateDropdownEntry(string key, string displayValue, string details, string id)
	{
		return new Calbedex.Plugins.Core.Client.Build.Models.PririLor.BoxPropertyDropdownEntry
		{
			Key = key,
			Details = details,
			DisplayValue = displayValue,
			Id = id
		};
	}
}
