/*
 * State holder for one entity: a target id, enabled, visible and read-only flags, locked and
 * hidden flags set through methods, and message lists.
 */
using System.Collections.Generic;

internal sealed class EntityBase : IFlagsHolder
{
    private bool locked;
    private bool hidden;

    public LongId Target { get; set; }

    public bool IsEnabled { get; set; }

    public bool IsVisible { get; set; }

    public bool IsReadOnly { get; set; }

    public bool IsLocked()
    {
        return locked;
    }

    public void SetLocked(bool value)
    {
        locked = value;
    }

    public bool IsHidden()
    {
        return hidden;
    }

    public void SetHidden(bool value)
    {
        hidden = value;
    }

    /// <summary>
    /// Both lists are null until a caller assigns them.
    /// </summary>
    public List<string> Errors { get; set; }

    public List<string> Warnings { get; set; }
}
