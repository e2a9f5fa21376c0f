/*
 * Holds a tick count and an optional timestamp, each read and set independently.
 */
using System;

public sealed class StampedValue
{
    private long m_ticks;
    private DateTime? m_timestamp;

    // accessors
    public long GetTicks() { return m_ticks; }
    public void SetTicks(long value) { m_ticks = value; }
    public DateTime? GetTimestamp() { return m_timestamp; }
    public void SetTimestamp(DateTime? value) { m_timestamp = value; }
}
