/*
 * Describes one system attribute: its target type, layer field ID, column name, name and type
 * enum, alongside MatchName and MatchedAttributeName. All are plain settable fields with no
 * checks, so null strings and a zero LayerFieldID pass through unchanged.
 */
using System;

namespace PluginCore.RPC
{
	public class RPC_SystemAttribute
	{
		private string targetType;

		private int layerFieldID;

		private string matchName;

		private string columnName;

		private string name;

		private RPC_SystemAttributeTypeEnum type;

		/// <summary>
		/// Kept separately from MatchName; this class never fills it from that value.
		/// </summary>
		private string matchedAttributeName;

		public string TargetType
		{
			get
			{
				return this.targetType;
			}
			set
			{
				this.targetType = value;
			}
		}

		public int LayerFieldID
		{
			get
			{
				return this.layerFieldID;
			}
			set
			{
				this.layerFieldID = value;
			}
		}

		public string MatchName
		{
			get
			{
				return this.matchName;
			}
			set
			{
				this.matchName = value;
			}
		}

		public string ColumnName
		{
			get
			{
				return this.columnName;
			}
			set
			{
				this.columnName = value;
			}
		}

		public string Name
		{
			get
			{
				return this.name;
			}
			set
			{
				this.name = value;
			}
		}

		public RPC_SystemAttributeTypeEnum Type
		{
			get
			{
				return this.type;
			}
			set
			{
				this.type = value;
			}
		}

		public string MatchedAttributeName
		{
			get
			{
				return this.matchedAttributeName;
			}
			set
			{
				this.matchedAttributeName = value;
			}
		}

		public RPC_SystemAttribute()
		{
		}
	}
}
