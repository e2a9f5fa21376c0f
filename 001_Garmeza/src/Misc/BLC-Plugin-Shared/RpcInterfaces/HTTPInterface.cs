/*
 * Defines two serializable data types for the RPC layer. The first holds minimum and maximum
 * coordinates on the X, Y and Z axes. The second describes a column by tying a property definition
 * ID to a name, a value type, a width and a list of asset types.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;

namespace PluginCore.RPC
{
    /// <summary>
    /// [Serializable] makes runtime serialization capture the private fields, so renaming them can
    /// break reading data written earlier.
    /// </summary>
    [Serializable]
    public class AppAABB
    {
        /// <summary>
        /// All six default to 0, and no setter checks that a minimum stays at or below its maximum.
        /// </summary>
        private double _xMin;
        private double _xMax;
        private double _yMin;
        private double _yMax;
        private double _zMin;
        private double _zMax;

        public double XMin
        {
            get => _xMin;
            set => _xMin = value;
        }

        public double XMax
        {
            get => _xMax;
            set => _xMax = value;
        }

        public double YMin
        {
            get => _yMin;
            set => _yMin = value;
        }

        public double YMax
        {
            get => _yMax;
            set => _yMax = value;
        }

        public double ZMin
        {
            get => _zMin;
            set => _zMin = value;
        }

        public double ZMax
        {
            get => _zMax;
            set => _zMax = value;
        }
    }

    [Serializable]
    public class PririLorColumn
    {
        private int _propertyDefinitionMasterID;
        public int PropertyDefinitionMasterID
        {
            get => _propertyDefinitionMasterID;
            set => _propertyDefinitionMasterID = value;
        }

        private string _name;
        public string Name
        {
            get => _name;
            set => _name = value;
        }

        private PropertyTypeEnum _valueType;
        public PropertyTypeEnum ValueType
        {
            get => _valueType;
            set => _valueType = value;
        }

        private int _columnWidth;
        public int ColumnWidth
        {
            get => _columnWidth;
            set => _columnWidth = value;
        }

        /// <summary>
        /// Types has no initializer, so it is null until assigned; check it for null before
        /// enumerating.
        /// </summary>
        private List<AssetTypeEnum> _types;
        public List<AssetTypeEnum> Types
        {
            get => _types;
            set => _types = value;
        }
    }
}
