/*
 * Holds a tick count and an optional update time behind plain getters and setters, with no checks
 * or link between the two.
 */
using System;

public sealed class TimeRecord
{
    private long ticks;
    private DateTime? updatedAt;

    public long GetTicks()
    {
        return ticks;
    }

    public void SetTicks(long value)
    {
        ticks = value;
    }

    public DateTime? GetUpdatedAt()
    {
        return updatedAt;
    }

    public void SetUpdatedAt(DateTime? value)
    {
        updatedAt = value;
    }
}
