/*
 * Wraps a list of exceptions in one exception. Every constructor stores its list through
 * SetInnerExceptions, and Message, ToString and Summarize read that list back, joining one text
 * per item with Environment.NewLine.
 */
using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Exception that carries several inner exceptions
/// </summary>
internal sealed class AggregateFailure : Exception
{
    private IReadOnlyList<Exception> innerExceptions;

    public AggregateFailure()
    {
        SetInnerExceptions(new List<Exception>());
    }

    public AggregateFailure(List<Exception> exceptions)
    {
        // The list is kept by reference, so later changes the caller makes to it show up in
        // Message and Summarize.
        SetInnerExceptions(exceptions);
    }

    public AggregateFailure(Exception exception)
    {
        SetInnerExceptions(new List<Exception> { exception });
    }

    public IReadOnlyList<Exception> GetInnerExceptions()
    {
        return innerExceptions;
    }

    public void SetInnerExceptions(IReadOnlyList<Exception> exceptions)
    {
        innerExceptions = exceptions;
    }

    public override string ToString()
    {
        return string.Join(Environment.NewLine, GetInnerExceptions().Select(exception => exception.ToString()));
    }

    public override string Message
    {
        get
        {
            // Built only from the inner messages, so an empty list gives an empty string.
            return string.Join(Environment.NewLine, GetInnerExceptions().Select(exception => exception.Message));
        }
    }

    /// <summary>
    /// Joins the distinct non-blank messages, with a count for repeated ones
    /// </summary>
    public string Summarize()
    {
        // Blank messages are dropped and duplicates grouped in first-seen order: for A, A, B the
        // result is A formatted with count 2, then B.
        IEnumerable<string> messages = GetInnerExceptions()
            .Select(exception => exception.Message)
            .Where(message => !string.IsNullOrWhiteSpace(message));

        return string.Join(Environment.NewLine, messages
            .GroupBy(message => message)
            .Select(group => group.Count() > 1
                ? string.Format(ResourceStrings.LookupString(-337370122), group.Key, group.Count())
                : group.Key));
    }
}
