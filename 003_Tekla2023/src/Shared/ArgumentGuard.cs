/*
 * Validates arguments and, on failure, logs an error through Logger before throwing, so each
 * rejected argument leaves a log entry before the exception reaches the caller. Every check throws
 * ArgumentNullException, whatever condition failed.
 */
using System;
using System.Collections.Generic;
using System.Linq;

internal static class ArgumentGuard
{
    public static void ThrowIfNull<T>([NotNull] T value, string paramName, string message) where T : class
    {
        if (value == null)
        {
            var exception = new ArgumentNullException(paramName, message);
            Logger.LogError(StringTable.Get(-260696094) + paramName + StringTable.Get(-260696184) + message + StringTable.Get(-260688065), exception);
            throw exception;
        }
    }

    public static void ThrowIfNotPositive(int? value, string paramName, string message)
    {
        // A null value and any value of zero or below fail: 0 and -5 throw, 1 passes.
        if (!value.HasValue || value.Value <= 0)
        {
            var exception = new ArgumentNullException(paramName, message);
            Logger.LogError(StringTable.Get(-260696131) + paramName + StringTable.Get(-260696184) + message + StringTable.Get(-260688065), exception);
            throw exception;
        }
    }

    public static void ThrowIfNotPositive(long? value, string paramName, string message)
    {
        if (!value.HasValue || value.Value <= 0L)
        {
            var exception = new ArgumentNullException(paramName, message);
            Logger.LogError(StringTable.Get(-260696131) + paramName + StringTable.Get(-260696184) + message + StringTable.Get(-260688065), exception);
            throw exception;
        }
    }

    public static void ThrowIfEmpty<T>(IEnumerable<T> values, string paramName, string message)
    {
        // Any() stops at the first element, so a lazy sequence is only partly enumerated here; a
        // null sequence fails the same way an empty one does.
        if (values == null || !values.Any())
        {
            // Unlike the other checks, the exception message here wraps paramName and message with
            // table strings, and the log text leaves out the trailing fragment.
            var exception = new ArgumentNullException(paramName, StringTable.Get(-260696244) + paramName + StringTable.Get(-260696221) + message);
            Logger.LogError(StringTable.Get(-260696319) + paramName + StringTable.Get(-260696184) + message, exception);
            throw exception;
        }
    }

    public static void ThrowIfEmpty(string value, string paramName, string message)
    {
        // Null and "" fail; a whitespace-only string such as " " passes.
        if (string.IsNullOrEmpty(value))
        {
            var exception = new ArgumentNullException(paramName, message);
            Logger.LogError(StringTable.Get(-260696094) + paramName + StringTable.Get(-260696184) + message + StringTable.Get(-260688065), exception);
            throw exception;
        }
    }
}
