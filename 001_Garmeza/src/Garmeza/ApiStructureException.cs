/*
 * Wraps a remote XML client whose constructor sets a request timeout only for positive values, and
 * whose status handler turns one specific looked-up error code into a PreconditionException.
 */
using System;

internal sealed class TimeoutRequest : RemoteXmlClient
{
    public TimeoutRequest(string url, System.Nullable<System.TimeSpan> timeout)
        : base(url, null)
    {
        if (timeout.HasValue)
        {
            TimeSpan value = timeout.Value;
            // Zero or negative timeouts leave the base client's timeout untouched.
            if (!(value.TotalMinutes <= 0.0))
            {
                this.TimeoutMilliseconds = (int)timeout.Value.TotalMilliseconds;
            }
        }
    }

    public override bool HandleStatus(string errorCode, string message, System.Xml.Linq.XElement element, string requestId)
    {
        if (errorCode == ResourceStrings.LookupString(-337369147))
        {
            throw new PreconditionException(message, element, requestId);
        }
        return false;
    }
}
