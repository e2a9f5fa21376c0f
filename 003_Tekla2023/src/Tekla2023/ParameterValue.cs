/*
 * Holds one metadata value for a metadata id as a string, a date or a list selection, keeping at
 * most one of the three set: each setter throws ArgumentException while another kind is set, but
 * null is always accepted and clears that kind. GetDisplayText renders whichever one is present.
 */
using System;

internal sealed class ParameterValue
{
    long _metadataId;
    string _stringValue;
    DateTime? _dateValue;
    ListSelection _listValue;

    /// <summary>
    /// The id of the models metadata.
    /// </summary>
    public long MetadataId
    {
        get { return _metadataId; }
        set { _metadataId = value; }
    }

    /// <summary>
    /// The value of a string metadata
    /// </summary>
    public string StringValue
    {
        get { return _stringValue; }
        set
        {
            // Example: with DateValue set, StringValue = "x" throws; assigning DateValue = null
            // first lets the string through.
            if ((_dateValue == null && _listValue == null) || value == null)
                _stringValue = value;
            else
                throw new ArgumentException(@"Cannot set multiple types of values at the same time.");
        }
    }

    /// <summary>
    /// The value of a DateTime metadata
    /// </summary>
    public DateTime? DateValue
    {
        get { return _dateValue; }
        set
        {
            if ((_stringValue == null && _listValue == null) || value == null)
            {
                _dateValue = value;
            }
            else
            {
                throw new ArgumentException(@"Cannot set multiple types of values at the same time.");
            }
        }
    }

    /// <summary>
    /// The value when the metadata is of listtype
    /// </summary>
    public ListSelection ListValue
    {
        get { return _listValue; }
        set
        {
            if ((_dateValue == null && _stringValue == null) || value == null)
                _listValue = value;
            else
                throw new ArgumentException(@"Cannot set multiple types of values at the same time.");
        }
    }

    public string GetDisplayText()
    {
        if (_stringValue != null)
            return StringValue;

        if (_dateValue != null)
            return DateValue.Value.Ticks.ToString();

        if (_listValue != null)
            return ListValue.Value.ToString();

        // Empty string when none of the three values is set.
        return string.Empty;
    }
}
