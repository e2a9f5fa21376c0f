using System;

internal class NullableValueConverter : ValueConverterBase
{
    /// <summary>
    /// object.Equals also compares the boxed type, so for int? only a boxed int 0 matches and for
    /// uint? only a uint 0; a boxed long 0 is returned unchanged. After a round trip, a real zero
    /// and a null look the same.
    /// </summary>
    public override object NormalizeNullableValue(Type type, object value)
    {
        if (type == typeof(int?) && object.Equals(value, 0))
        {
            return null;
        }
        else if (type == typeof(uint?) && object.Equals(value, 0u))
        {
            return null;
        }
        else if (type == typeof(float?))
        {
            // Both NaN forms are checked because the value may arrive boxed as float or double;
            // boxed Equals treats NaN as equal to NaN, so this test works where == would not.
            if (object.Equals(value, float.NaN) || object.Equals(value, double.NaN))
            {
                return null;
            }
        }
        else if (type == typeof(double?))
        {
            if (object.Equals(value, float.NaN) || object.Equals(value, double.NaN))
            {
                return null;
            }
        }
        return value;
    }

    public override void NormalizeValueType(ref Type type, ref object value)
    {
        if (type == typeof(string))
        {
            value = value == null ? string.Empty : value;
            return;
        }
        if (type == typeof(int?))
        {
            type = typeof(int);
            value = value == null ? 0 : value;
            return;
        }

        if (type == typeof(float?) || type == typeof(double?))
        {
            type = typeof(double);
            value = value == null ? double.NaN : Convert.ToDouble(value);
            return;
        }

        if (type == typeof(float))
        {
            type = typeof(double);
            if (value != null)
            {
                // A boxed float cannot be unboxed straight to double, so it is unboxed as float
                // first; 0.1f widens to about 0.100000001490116.
                value = (double)(float)value;
            }
            return;
        }

        if (type == typeof(DateTime?) || type == typeof(DateTime))
        {
            type = typeof(long);
            if (value == null)
            {
                value = 0L;
                return;
            }
            DateTime date = type == typeof(DateTime?) ? ((DateTime?)value).Value : (DateTime)value;
            // Local times are moved to UTC before the Unix epoch is subtracted; Unspecified and
            // Utc kinds are taken as UTC. Example: 1970-01-01 00:00:01 UTC gives 1000, earlier
            // dates give negative counts, and the cast drops fractional milliseconds.
            TimeSpan elapsed = (date.Kind == DateTimeKind.Local ? date.ToUniversalTime() : date) - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            value = (long)elapsed.TotalMilliseconds;
            return;
        }
        if (type == typeof(DateTimeOffset?) || type == typeof(DateTimeOffset))
        {
            type = typeof(long);
            if (value == null)
            {
                value = 0L;
                return;
            }
            DateTimeOffset date = type == typeof(DateTimeOffset?) ? ((DateTimeOffset?)value).Value : (DateTimeOffset)value;
            // Subtracting DateTimeOffsets compares instants, so the offset is taken into account:
            // 1970-01-01 01:00 at +01:00 gives 0.
            TimeSpan elapsed = date - new DateTimeOffset(1970, 1, 1, 0, 0, 0, TimeSpan.FromHours(0));
            value = (long)elapsed.TotalMilliseconds;
        }
    }
}
