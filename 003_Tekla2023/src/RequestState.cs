/*
 * Mutable holder for one request's start and end tick counts, a length, a label and a tag
 * dictionary whose values are nullable LongId. Every accessor simply reads or writes its backing
 * field, with no checks or conversion.
 */
using System.Collections.Generic;

public sealed class RequestState
{
    private long _startTicks;
    private long _endTicks;
    private long _length;
    private string _label;
    private Dictionary<string, LongId?> _tags;

    public long StartTicks
    {
        get
        {
            return _startTicks;
        }

        set
        {
            _startTicks = value;
        }
    }

    public long EndTicks
    {
        get
        {
            return _endTicks;
        }

        set
        {
            _endTicks = value;
        }
    }

    public long GetLength()
    {
        return _length;
    }

    public void SetLength(long length)
    {
        _length = length;
    }

    public string GetLabel()
    {
        return _label;
    }

    public void SetLabel(string label)
    {
        _label = label;
    }

    public Dictionary<string, LongId?> GetTags()
    {
        return _tags;
    }

    /// <summary>
    /// Stores the dictionary reference itself, so later changes the caller makes show through
    /// GetTags.
    /// </summary>
    public void SetTags(Dictionary<string, LongId?> tags)
    {
        _tags = tags;
    }
}
