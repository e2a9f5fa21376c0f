/*
 * CAD command that can carry a positive timeout. It turns three known error codes into specific
 * exceptions and builds its element through ExceptionFilters.Retry around the base build.
 */
using System;
using System.Xml.Linq;

internal sealed class TimeoutCadCommand : CadModels
{
    public TimeoutCadCommand(string name, CadModels.CadProgramEnum program, string version, TimeSpan? timeout = null)
        : base(name, program, version)
    {
        if (timeout.HasValue)
        {
            // Zero, negative or missing timeouts leave TimeoutMilliseconds unchanged. A 90-second
            // span stores 90000.
            if (timeout.Value.TotalMinutes > 0d)
            {
                TimeoutMilliseconds = (int)timeout.Value.TotalMilliseconds;
            }
        }
    }

    /// <summary>
    /// The known codes throw instead of returning, and any other code returns false. The details
    /// and reference arguments are not used.
    /// </summary>
    public override bool ValidateInput(string errorCode, string msg, XElement contextData, string contextSource, string details, string reference)
    {
        if (errorCode == "ModelNotShared")
        {
            throw new ModelIsNotSharedException(msg, contextData, contextSource);
        }

        if (errorCode == "ModelCheckedOut")
        {
            throw new ModelIsCheckedOutException(msg, contextData, contextSource);
        }

        if (errorCode == "ServiceFailure")
        {
            throw new ServiceFailureException(msg, contextData, contextSource);
        }

        return false;
    }

    protected override XElement BuildElement(Layers.BuildRequest request)
    {
        return ExceptionFilters.Retry(() => base.BuildElement(request), 2);
    }
}
