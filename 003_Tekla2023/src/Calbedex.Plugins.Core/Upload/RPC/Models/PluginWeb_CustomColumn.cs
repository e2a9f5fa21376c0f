/*
 * Describes a custom column, usually created from a box property through
 * PluginColumnFromBoxProperty. Besides the plain settable properties, the one factory copies the
 * handler's values into a new column, clamps its width to at least MinimumColumnWidth and builds a
 * MatchName key from the property definition master id. A column made with the constructor alone
 * is visible and has an empty cannot-edit reason, and it leaves Types and the other strings null.
 */
using System;
using System.Collections.Generic;

namespace Calbedex.Plugins.Core.Upload.RPC.Models
{
    public class PluginWeb_CustomColumn
    {
        /// <summary>
        /// Lower bound for ColumnWidth, applied only in the factory; setting ColumnWidth directly
        /// is not clamped.
        /// </summary>
        [Computed]
        private const int MinimumColumnWidth = 20;

        private string name;

        private string matchName;

        private FieldKind valueType;

        private int columnWidth;

        /// <summary>
        /// Null unless set; the factory stores the list that RequiredForAssetTypes returns.
        /// </summary>
        private List<ResourceKind> types;

        private LongId propertyDefinitionMasterId;

        private int sortPriority;

        private bool allowColumnSort;

        private bool isVisible = true;

        private bool isOptional;

        /// <summary>
        /// Starts empty rather than null, so an unset reason reads as an empty string.
        /// </summary>
        private string cannotEditColumnReason = string.Empty;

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

        public bool IsVisible
        {
            get
            {
                return this.isVisible;
            }
            set
            {
                this.isVisible = value;
            }
        }

        public FieldKind ValueType
        {
            get
            {
                return this.valueType;
            }
            set
            {
                this.valueType = value;
            }
        }

        public int ColumnWidth
        {
            get
            {
                return this.columnWidth;
            }
            set
            {
                this.columnWidth = value;
            }
        }

        public List<ResourceKind> Types
        {
            get
            {
                return this.types;
            }
            set
            {
                this.types = value;
            }
        }

        public LongId PropertyDefinitionMasterId
        {
            get
            {
                return this.propertyDefinitionMasterId;
            }
            set
            {
                this.propertyDefinitionMasterId = value;
            }
        }

        public int SortPriority
        {
            get
            {
                return this.sortPriority;
            }
            set
            {
                this.sortPriority = value;
            }
        }

        public bool AllowColumnSort
        {
            get
            {
                return this.allowColumnSort;
            }
            set
            {
                this.allowColumnSort = value;
            }
        }

        public bool IsOptional
        {
            get
            {
                return this.isOptional;
            }
            set
            {
                this.isOptional = value;
            }
        }

        public string CannotEditColumnReason
        {
            get
            {
                return this.cannotEditColumnReason;
            }
            set
            {
                this.cannotEditColumnReason = value;
            }
        }

        public PluginWeb_CustomColumn()
        {
        }

        /// <summary>
        /// Builds a column from an UploadFileHandler, querying it once per field except
        /// PropertyDefinitionMasterId. That method is read twice, once for the id and once for
        /// MatchName. IsVisible is forced to true.
        /// </summary>
        public static PluginWeb_CustomColumn PluginColumnFromBoxProperty(UploadFileHandler property)
        {
            PluginWeb_CustomColumn pluginWeb_CustomColumn = new PluginWeb_CustomColumn()
            {
                ColumnWidth = Math.Max(property.ColumnWidth(), MinimumColumnWidth),
                ValueType = property.GetColumnType(),
                Name = property.PropertyName(),
                Types = property.RequiredForAssetTypes(),
                PropertyDefinitionMasterId = property.PropertyDefinitionMasterId(),
                MatchName = string.Format("boxProperty:{0}:", property.PropertyDefinitionMasterId()),
                IsVisible = true,
                SortPriority = property.MaxLength(),
                AllowColumnSort = property.AllowColumnSort(),
                IsOptional = property.IsEditable(),
                CannotEditColumnReason = property.Description()
            };
            return pluginWeb_CustomColumn;
        }
    }
}
