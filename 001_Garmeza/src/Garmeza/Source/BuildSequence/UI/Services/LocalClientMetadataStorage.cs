using System.Collections.Generic;

public sealed class ConfigPayload
{
    private string _code;
    private string _label;
    private Dictionary<string, string> _values;

    public string GetCode()
    {
        return _code;
    }

    public void SetCode(string value)
    {
        _code = value;
    }

    public string GetLabel()
    {
        return _label;
    }

    public void SetLabel(string value)
    {
        _label = value;
    }

    public Dictionary<string, string> GetValues()
    {
        return _values;
    }

    public void SetValues(Dictionary<string, string> value)
    {
        _values = value;
    }
}
