/*
 * A mutable pair of a td key and a string value, stored as assigned.
 */
namespace Calbedex.Plugins.Core.RPC
{
  public class KeyValueRPC_IDString
  {
    td _Key;
    string _Value;

    public td Key { get => _Key; set => _Key = value; }
    public string Value { get => _Value; set => _Value = value; }
  }
}
