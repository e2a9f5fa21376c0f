/*
 * Builds custom column definitions from property items and keeps a column list keyed by
 * PropertyDefinitionMasterId, which is taken from the property's parent context. TryAddColumn,
 * TryRemoveColumn and TryReplaceColumn each build a candidate column first. Each then wraps that
 * candidate in a small filter object whose methods serve as predicates for matching list entries
 * by id. The bool result tells whether the list changed. CreateDropdownEntry is a separate helper
 * for dropdown entries.
 */
using Calbedex.Plugins.Core.Client.Build.Models.PririLor;
using Calbedex.Plugins.Core.Upload.RPC.Models;
using System;
using System.Collections.Generic;
using System.Linq;

internal static class CustomColumnFactory
{
	internal static PluginWeb_CustomColumn CreateColumn(BoxPropertyItem propertyDefinition, int? columnWidth)
	{
		return new PluginWeb_CustomColumn
		{
			ColumnWidth = columnWidth.GetValueOrDefault(100),
			MatchName = propertyDefinition.GetDisplayText(),
			ValueType = propertyDefinition.GetValueKind(),
			Name = propertyDefinition.GetDisplayText(),
			Types = propertyDefinition.GetChildItems(),
			PropertyDefinitionMasterId = propertyDefinition.GetParentContext()
		};
	}

	internal static bool TryAddColumn(List<PluginWeb_CustomColumn> customColumns, BoxPropertyItem propertyDefinition, int? columnWidth)
	{
		CustomColumnFactory.ColumnAddFilter filter = new CustomColumnFactory.ColumnAddFilter();
		// A missing width defaults to 200, so this path never reaches the fallback of 100 in
		// CreateColumn.
		filter.Column = CustomColumnFactory.CreateColumn(propertyDefinition, new int?(columnWidth.GetValueOrDefault(200)));
		bool result;
		// The column is added only when no existing column shares its id. An empty list always
		// accepts it, and a duplicate id leaves the list unchanged and returns false.
		if (customColumns.All(filter.IsDifferentId))
		{
			customColumns.Add(filter.Column);
			result = true;
		}
		else
		{
			result = false;
		}
		return result;
	}

	internal static bool TryRemoveColumn(List<PluginWeb_CustomColumn> customColumns, BoxPropertyItem propertyDefinition)
	{
		CustomColumnFactory.ColumnRemoveFilter filter = new CustomColumnFactory.ColumnRemoveFilter();
		// The width is irrelevant here because only the id is used for matching.
		filter.Column = CustomColumnFactory.CreateColumn(propertyDefinition, new int?(200));
		bool result;
		if (customColumns.All(filter.IsDifferentId))
		{
			result = false;
		}
		else
		{
			// Removes every column with the id, so duplicates in the list all go at once.
			customColumns.RemoveAll(filter.IsSameId);
			result = true;
		}
		return result;
	}

	internal static bool TryReplaceColumn(List<PluginWeb_CustomColumn> customColumns, BoxPropertyItem propertyDefinition)
	{
		CustomColumnFactory.ColumnReplaceFilter filter = new CustomColumnFactory.ColumnReplaceFilter();
		filter.Column = CustomColumnFactory.CreateColumn(propertyDefinition, new int?(200));
		bool result;
		if (customColumns.All(filter.IsDifferentId))
		{
			result = false;
		}
		else
		{
			// Only the first matching column is replaced. The replacement is built with width 200,
			// so any earlier width is lost.
			int index = customColumns.FindIndex(filter.IsSameId);
			customColumns[index] = filter.Column;
			result = true;
		}
		return result;
	}

	internal static BoxPropertyDropdownEntry CreateDropdownEntry(string key, string displayValue, string details, string id)
	{
		return new BoxPropertyDropdownEntry
		{
			Key = key,
			Details = details,
			DisplayValue = displayValue,
			Id = id
		};
	}

	/// <summary>
	/// Holds the candidate column so that its id comparison can be passed as a method group to All.
	/// </summary>
	private sealed class ColumnAddFilter
	{
		internal bool IsDifferentId(PluginWeb_CustomColumn column)
		{
			return (long)column.PropertyDefinitionMasterId != (long)this.Column.PropertyDefinitionMasterId;
		}

		public PluginWeb_CustomColumn Column;
	}

	private sealed class ColumnReplaceFilter
	{
		internal bool IsDifferentId(PluginWeb_CustomColumn column)
		{
			return (long)column.PropertyDefinitionMasterId != (long)this.Column.PropertyDefinitionMasterId;
		}

		internal bool IsSameId(PluginWeb_CustomColumn column)
		{
			return (long)column.PropertyDefinitionMasterId == (long)this.Column.PropertyDefinitionMasterId;
		}

		public PluginWeb_CustomColumn Column;
	}

	private sealed class ColumnRemoveFilter
	{
		internal bool IsDifferentId(PluginWeb_CustomColumn column)
		{
			return (long)column.PropertyDefinitionMasterId != (long)this.Column.PropertyDefinitionMasterId;
		}

		internal bool IsSameId(PluginWeb_CustomColumn column)
		{
			return (long)column.PropertyDefinitionMasterId == (long)this.Column.PropertyDefinitionMasterId;
		}

		public PluginWeb_CustomColumn Column;
	}
}
