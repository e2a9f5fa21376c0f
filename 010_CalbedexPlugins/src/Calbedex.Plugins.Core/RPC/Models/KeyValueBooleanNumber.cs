/*
 * A bool key and int value pair whose only constructor takes both, though both properties stay
 * settable afterwards.
 */
namespace Calbedex.Plugins.Core.RPC.Models
{
  public class KeyValueBooleanNumber
  {
    bool _key;
    int _value;

    public KeyValueBooleanNumber(bool key, int value)
    {
      Key = key;
      Value = value;
    }

    public bool Key { get => _key; set => _key = value; }
    public int Value { get => _value; set => _value = value; }
  }
}
