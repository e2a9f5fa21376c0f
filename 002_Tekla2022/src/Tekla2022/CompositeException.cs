/*
 * Bundles several exceptions into one, whose Message and ToString join those of the inner
 * exceptions line by line.
 */
using System;
using System.Collections.Generic;
using System.Linq;
internal sealed class CompositeException : Exception
{
    private IReadOnlyList<Exception> innerExceptions;
    public CompositeException()
    {
        SetInnerExceptions(new List<Exception>());
    }
    public CompositeException(List<Exception> exceptions)
    {
        // The list is stored as passed, not copied, so later changes to it show in Message and
        // ToString.
        SetInnerExceptions(exceptions);
    }
    public CompositeException(Exception exception)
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
        return string.Join(Environment.NewLine, GetInnerExceptions().Select((Exception e) => e.ToString()));
    }
    public override string Message => string.Join(Environment.NewLine, GetInnerExceptions().Select((Exception ex) => ex.Message));
    /// <summary>
    /// Blank messages are dropped and identical ones merged. A message seen more than once is
    /// formatted with its count, so three equal messages give one line carrying the text and 3.
    /// </summary>
    public string GetDistinctMessages()
    {
        return string.Join(Environment.NewLine, from x in GetInnerExceptions().Select((Exception e) => e.Message)
            where !string.IsNullOrWhiteSpace(x)
            group x by x into grp
            select (grp.Count() <= 1) ? grp.Key : string.Format(StringPool.GetString(744417492), grp.Key, grp.Count()));
    }
}
