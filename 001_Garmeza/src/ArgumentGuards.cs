/*
 * Guard helpers that check one argument each and return normally when it passes. On failure they
 * build an ArgumentNullException, log a message assembled from looked-up resource strings, the
 * parameter name and the caller's message together with that exception, and then throw it.
 */
using System;
using System.Collections.Generic;
using System.Linq;

internal static class ArgumentGuards
{
    public static void ThrowIfNull<T>([NotNull] T value, string paramName, string message) where T : class
    {
        if (value == null)
        {
            var exception = new ArgumentNullException(paramName, message);
            Logger.LogError(
                ResourceStrings.LookupString(-337375988) + paramName + ResourceStrings.LookupString(-337375898) + message + ResourceStrings.LookupString(-337367599),
                exception);
            throw exception;
        }
    }

    public static void ThrowIfNotPositive(int? value, string paramName, string message)
    {
        // Null fails along with zero and negatives, so null or 0 throws while 1 passes.
        if (!value.HasValue || value.Value <= 0)
        {
            var exception = new ArgumentNullException(paramName, message);
            Logger.LogError(
                ResourceStrings.LookupString(-337375917) + paramName + ResourceStrings.LookupString(-337375898) + message + ResourceStrings.LookupString(-337367599),
                exception);
            throw exception;
        }
    }

    public static void ThrowIfNotPositive(long? value, string paramName, string message)
    {
        // Applies the same rule as the int overload to long values, and reuses the same lookup
        // keys for the logged text.
        if (!value.HasValue || value.Value <= 0L)
        {
            var exception = new ArgumentNullException(paramName, message);
            Logger.LogError(
                ResourceStrings.LookupString(-337375917) + paramName + ResourceStrings.LookupString(-337375898) + message + ResourceStrings.LookupString(-337367599),
                exception);
            throw exception;
        }
    }

    public static void ThrowIfNullOrEmpty<T>(IEnumerable<T> values, string paramName, string message)
    {
        // Any() stops at the first element, so an empty collection throws just like null, while a
        // one-item list passes.
        if (values == null || !values.Any())
        {
            // Unlike the other guards, this exception's own message wraps the parameter name in
            // resource strings, and the logged text has no trailing piece.
            var exception = new ArgumentNullException(
                paramName,
                ResourceStrings.LookupString(-337375838) + paramName + ResourceStrings.LookupString(-337375859) + message);
            Logger.LogError(
                ResourceStrings.LookupString(-337375761) + paramName + ResourceStrings.LookupString(-337375898) + message,
                exception);
            throw exception;
        }
    }

    public static void ThrowIfNullOrEmpty(string value, string paramName, string message)
    {
        // Rejects null and "" but lets whitespace such as " " pass.
        if (string.IsNullOrEmpty(value))
        {
            var exception = new ArgumentNullException(paramName, message);
            Logger.LogError(
                ResourceStrings.LookupString(-337375988) + paramName + ResourceStrings.LookupString(-337375898) + message + ResourceStrings.LookupString(-337367599),
                exception);
            throw exception;
        }
    }
}
