/*
 * A mutable pair of an int key, which defaults to 0, and a string value, which is null until set.
 */
namespace Calbedex.Plugins.Core.RPC
{
  public class KeyValueSharedIntString
  {
    int _Key;
    string _Value;

    public int Key { get => _Key; set => _Key = value; }
    public string Value { get => _Value; set => _Value = value; }
  }
}
