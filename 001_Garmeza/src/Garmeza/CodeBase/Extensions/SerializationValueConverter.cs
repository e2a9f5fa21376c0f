/*
 * Adjusts values for XElementSerializer. ConvertValue maps 0 for nullable int and uint, and NaN
 * for nullable float and double, to null. OnValueConverting rewrites the declared type and value:
 * a null string becomes empty, float variants become double, with NaN standing for null, and dates
 * become milliseconds since the Unix epoch.
 */
using System;
using System.Globalization;

internal class SerializationValueConverter : XElementSerializer
{
    public override object ConvertValue(Type type, object value)
    {
        // object.Equals also compares the boxed type, so a boxed long 0 or double 0 does not match
        // here.
        if (type == typeof(int?) && Equals(value, 0)) return null;
        if (type == typeof(uint?) && Equals(value, 0u)) return null;
        // Both NaN kinds are checked because the value may be boxed as float or double; boxed
        // Equals treats NaN as equal to NaN, unlike ==.
        if (type == typeof(float?) && (Equals(value, float.NaN) || Equals(value, double.NaN))) return null;
        if (type == typeof(double?) && (Equals(value, float.NaN) || Equals(value, double.NaN))) return null;

        return value;
    }

    public override void OnValueConverting(ref Type type, ref object value)
    {
        if (type == typeof(string)) // "string"
        {
            value = value == null ? string.Empty : value;
        }
        else if (type == typeof(int?)) // int
        {
            type = typeof(int);
            value = value == null ? ResourceStrings.LookupString(-337334869) : value;
        }
        else if ((type == typeof(float?) || type == typeof(double?))) // float
        {
            type = typeof(double);
            // Widening keeps the float's binary value, so 0.1f becomes 0.10000000149011612 and not
            // 0.1.
            value = value == null ? double.NaN : Convert.ToDouble(value, CultureInfo.InvariantCulture);
        }
        else if ((type == typeof(float))) // float
        {
            type = typeof(double);
            // The value is unboxed as float, so a boxed value of any other type throws
            // InvalidCastException.
            if (value != null) value = (double) (float) value;
        }
        else if (type == typeof(DateTime?) || type == typeof(DateTime))
        {
            // Return value is measured in milliseconds.
            type = typeof(long);

            if (value == null)
            {
                value = 0L;
            }
            else
            {
                // Handle nullable types
                var val = (DateTime?) value;
                long timeInMs = 0;
                if (val != null)
                {
                    // Only Local values are converted; Unspecified is treated as UTC. For example,
                    // 1970-01-01T00:00:01 UTC gives 1000.
                    DateTime utcValue = val.Value.Kind == DateTimeKind.Local ? val.Value.ToUniversalTime() : val.Value;
                    TimeSpan span = utcValue.Subtract(new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc));
                    // The cast truncates toward zero, so fractional milliseconds are dropped.
                    timeInMs = (long) span.TotalMilliseconds;
                }

                value = timeInMs;
            }
        }
        else if (type == typeof(DateTimeOffset?) || type == typeof(DateTimeOffset))
        {
            type = typeof(long);

            if (value == null)
            {
                value = 0L;
            }
            else
            {
                // Handle nullable types
                var val = (DateTimeOffset?) value;
                long timeInMs = 0;
                if (val != null)
                {
                    // Subtracting offsets compares instants, so 1970-01-01T01:00+01:00 gives 0.
                    TimeSpan span = val.Value.Subtract(new DateTimeOffset(1970, 1, 1, 0, 0, 0,
                        TimeSpan.FromHours(0)));
                    timeInMs = (long) span.TotalMilliseconds;
                }

                value = timeInMs;
            }
        }
    }
}
