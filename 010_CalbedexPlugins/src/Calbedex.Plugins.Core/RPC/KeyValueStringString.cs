/*
 * A mutable string-to-string pair; ValidationResult keeps lists of these, keyed by file GUID
 * strings.
 */
namespace Calbedex.Plugins.Core.RPC
{
  public class KeyValueStringString
  {
    string _Key;
    string _Value;

    public string Key { get => _Key; set => _Key = value; }
    public string Value { get => _Value; set => _Value = value; }
  }
}
