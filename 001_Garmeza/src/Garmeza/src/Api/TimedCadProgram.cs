/*
 * Specializes the building API client with an optional request timeout, a retry around its request
 * execution, and a mapping of three error codes to typed exceptions.
 */
using System;
using System.Xml.Linq;

internal sealed class TimedCadProgram : BuildingApiClient
{
    public TimedCadProgram(string address, BuildingApiClient.CadProgramEnum cadProgram, string credentials, TimeSpan? timeout = null)
        : base(address, cadProgram, credentials)
    {
        if (timeout.HasValue)
        {
            TimeSpan value = timeout.Value;
            // A timeout of zero or less is ignored and the base client's timeout stays; one of 90
            // seconds sets 90000 milliseconds.
            if (value.TotalMinutes > 0d)
            {
                TimeoutMilliseconds = (int)value.TotalMilliseconds;
            }
        }
    }

    public override bool HandleStatus(string errorCode, string message, XElement response, string details, string method, string url)
    {
        if (errorCode == ResourceStrings.LookupString(-337369119))
        {
            throw new AuthenticationException(message, response, details);
        }
        if (errorCode == ResourceStrings.LookupString(-337369147))
        {
            throw new PreconditionException(message, response, details);
        }
        if (errorCode == ResourceStrings.LookupString(-337369552))
        {
            throw new ExportException2(message, response, details);
        }
        // Codes other than the three above return false without throwing.
        return false;
    }

    protected override XElement ExecuteRequest(RemoteXmlClient.RequestDescriptor request)
    {
        // Runs the base request inside ExceptionFilters.Retry with a count of 2.
        return ExceptionFilters.Retry(() => base.ExecuteRequest(request), 2);
    }
}
