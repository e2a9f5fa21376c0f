/*
 * Describes one column: the ID of a property definition, a display name, the value type, a width
 * and the asset types the column covers.
 */
using System.Collections.Generic;

namespace PluginCore.RPC
{
  public class PririLorColumn
  {
    private int _PropertyDefinitionMasterID;
    private string _Name;
    private PropertyTypeEnum _ValueType;
    private int _ColumnWidth;
    /// <summary>
    /// The list has no initializer, so Types is null until a caller assigns it. Readers should
    /// check for null before iterating.
    /// </summary>
    private List<AssetTypeEnum> _Types;

    public int PropertyDefinitionMasterID
    {
      get
      {
        return this._PropertyDefinitionMasterID;
      }
      set
      {
        this._PropertyDefinitionMasterID = value;
      }
    }

    public string Name
    {
      get
      {
        return this._Name;
      }
      set
      {
        this._Name = value;
      }
    }

    public PropertyTypeEnum ValueType
    {
      get
      {
        return this._ValueType;
      }
      set
      {
        this._ValueType = value;
      }
    }

    public int ColumnWidth
    {
      get
      {
        return this._ColumnWidth;
      }
      set
      {
        this._ColumnWidth = value;
      }
    }

    public List<AssetTypeEnum> Types
    {
      get
      {
        return this._Types;
      }
      set
      {
        this._Types = value;
      }
    }
  }
}
