/*
 * Describes a grid column and builds one from a FilePropertyHandler, copying its display name,
 * value kind, view types, description and property definition id. The factory also derives width,
 * sort priority and a match name from the property, along with sort and optional flags.
 */
using System;
using System.Collections.Generic;

namespace Calbedex.Plugins.Core.Upload.RPC.Models
{
	public class PluginWeb_CustomColumn
	{
		/// <summary>
		/// This floor applies only inside the factory; the ColumnWidth setter accepts any value,
		/// including values below 20.
		/// </summary>
		private const int MinimumColumnWidth = 20;

		private string _name;

		private string _matchName;

		private bool _isVisible = true;

		private PropertyKind _valueType;

		private int _columnWidth;

		private List<ViewKind> _types;

		private LongId _propertyDefinitionMasterId;

		private int _sortPriority;

		private bool _allowColumnSort;

		private bool _isOptional;

		private string _cannotEditColumnReason = string.Empty;

		public string Name
		{
			get
			{
				return this._name;
			}
			set
			{
				this._name = value;
			}
		}

		public string MatchName
		{
			get
			{
				return this._matchName;
			}
			set
			{
				this._matchName = value;
			}
		}

		public bool IsVisible
		{
			get
			{
				return this._isVisible;
			}
			set
			{
				this._isVisible = value;
			}
		}

		public PropertyKind ValueType
		{
			get
			{
				return this._valueType;
			}
			set
			{
				this._valueType = value;
			}
		}

		public int ColumnWidth
		{
			get
			{
				return this._columnWidth;
			}
			set
			{
				this._columnWidth = value;
			}
		}

		public List<ViewKind> Types
		{
			get
			{
				return this._types;
			}
			set
			{
				this._types = value;
			}
		}

		public LongId PropertyDefinitionMasterId
		{
			get
			{
				return this._propertyDefinitionMasterId;
			}
			set
			{
				this._propertyDefinitionMasterId = value;
			}
		}

		public int SortPriority
		{
			get
			{
				return this._sortPriority;
			}
			set
			{
				this._sortPriority = value;
			}
		}

		public bool AllowColumnSort
		{
			get
			{
				return this._allowColumnSort;
			}
			set
			{
				this._allowColumnSort = value;
			}
		}

		public bool IsOptional
		{
			get
			{
				return this._isOptional;
			}
			set
			{
				this._isOptional = value;
			}
		}

		public string CannotEditColumnReason
		{
			get
			{
				return this._cannotEditColumnReason;
			}
			set
			{
				this._cannotEditColumnReason = value;
			}
		}

		/// <summary>
		/// Width and SortPriority both come from GetPriority. A priority of 5 gives width 20 and
		/// sort priority 5, while 150 gives 150 for both. MatchName is "mapiscadcolumn." followed
		/// by the definition id's string form, and IsVisible is always true here.
		/// </summary>
		public static PluginWeb_CustomColumn PluginColumnFromBoxProperty(FilePropertyHandler property)
		{
			return new PluginWeb_CustomColumn
			{
				ColumnWidth = Math.Max(property.GetPriority(), MinimumColumnWidth),
				ValueType = property.GetAssetKind(),
				Name = property.GetDisplayName(),
				Types = property.GetAssetTypes(),
				PropertyDefinitionMasterId = property.GetPropertyDefinitionId(),
				MatchName = string.Format("mapiscadcolumn.{0}", property.GetPropertyDefinitionId()),
				IsVisible = true,
				SortPriority = property.GetPriority(),
				AllowColumnSort = property.SupportsEditing(),
				IsOptional = property.RequiresReload(),
				CannotEditColumnReason = property.GetDescription()
			};
		}
	}
}
