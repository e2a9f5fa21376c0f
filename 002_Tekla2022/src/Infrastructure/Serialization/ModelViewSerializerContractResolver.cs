/*
 * Converts values in two directions between CLR types and simpler forms. ConvertValueForStorage
 * turns sentinel values of nullable numeric types into null: zero for int? and uint?, and NaN for
 * float? and double?. AdjustTypeAndValue rewrites a declared type and its value in place. Null
 * strings become empty, float and nullable floating types become double, and DateTime and
 * DateTimeOffset become long milliseconds since 1970-01-01 UTC.
 */
using System;

internal class DateAndNullableTypeConverter : ConfigSerializer
{
    public override object ConvertValueForStorage(Type type, object value)
    {
        if (type == typeof(int?))
        {
            // object.Equals matches only a boxed int zero; a boxed long or uint zero passes
            // through unchanged.
            if (object.Equals(value, 0))
            {
                return null;
            }
        }
        if (type == typeof(uint?))
        {
            if (object.Equals(value, 0u))
            {
                return null;
            }
        }
        if (type == typeof(float?))
        {
            // Both NaN kinds are checked because the value may be boxed as either float or double,
            // and Equals treats NaN as equal to NaN.
            if (object.Equals(value, float.NaN) || object.Equals(value, double.NaN))
            {
                return null;
            }
        }
        if (type == typeof(double?))
        {
            if (object.Equals(value, float.NaN) || object.Equals(value, double.NaN))
            {
                return null;
            }
        }
        return value;
    }
    public override void AdjustTypeAndValue(ref Type type, ref object value)
    {
        if (type == typeof(string))
        {
            value = value == null ? string.Empty : value;
            return;
        }
        if (type == typeof(int?))
        {
            type = typeof(int);
            // A null int? is replaced by a pooled string value while the type is narrowed to int.
            value = value == null ? StringPool.GetString(744384137) : value;
            return;
        }
        if (type == typeof(float?) || type == typeof(double?))
        {
            type = typeof(double);
            // Null becomes NaN so the non-nullable double can still stand for a missing value;
            // 1.5f becomes 1.5.
            value = (object)(value == null ? double.NaN : Convert.ToDouble(value));
            return;
        }
        // A null float only has its type changed to double; its value stays null.
        if (type == typeof(float))
        {
            type = typeof(double);
            if (value != null)
            {
                value = (double)(float)value;
                return;
            }
        }
        else
        {
            if (type == typeof(DateTime?) || type == typeof(DateTime))
            {
                type = typeof(long);
                if (value == null)
                {
                    value = (object)0L;
                    return;
                }
                // Unboxing a boxed DateTime to DateTime? is allowed, so both declared types share
                // this path.
                DateTime? date = (DateTime?)value;
                long milliseconds = 0L;
                if (date.HasValue)
                {
                    // ToUniversalTime shifts Local and Unspecified kinds from local time first.
                    // For example, 1970-01-01 00:00:01 UTC gives 1000, and earlier dates give
                    // negative numbers truncated toward zero.
                    TimeSpan sinceEpoch = date.Value.ToUniversalTime().Subtract(new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc));
                    milliseconds = (long)sinceEpoch.TotalMilliseconds;
                }
                value = (object)milliseconds;
                return;
            }
            if (type == typeof(DateTimeOffset?) || type == typeof(DateTimeOffset))
            {
                type = typeof(long);
                if (value == null)
                {
                    value = (object)0L;
                    return;
                }
                DateTimeOffset? date = (DateTimeOffset?)value;
                long milliseconds = 0L;
                if (date.HasValue)
                {
                    // The subtraction accounts for the offset, so 1970-01-01 02:00:00 +02:00 gives
                    // 0.
                    TimeSpan sinceEpoch = date.Value.Subtract(new DateTimeOffset(1970, 1, 1, 0, 0, 0, TimeSpan.FromHours(0)));
                    milliseconds = (long)sinceEpoch.TotalMilliseconds;
                }
                value = (object)milliseconds;
            }
        }
    }
}
