/*
 * A service request that can override its timeout, turns three known error codes into typed
 * exceptions, and builds its XML element through a retry helper. BuildElement wraps the base build
 * in a small state object so that ExceptionFilters.Retry, given a count of 2, can invoke it again.
 */
using System;
using System.Diagnostics;
using System.Xml.Linq;

internal sealed class TimedRequest : ServiceRequest
{
	public TimedRequest(ServiceRequest.RequestInfo info, string action, TimeSpan? timeout = null) : base(info, action)
	{
		// Only a timeout above zero minutes replaces the base value; null, zero or negative leave
		// it unchanged. Fractional milliseconds are truncated by the cast.
		if (timeout != null)
		{
			TimeSpan value = timeout.GetValueOrDefault();
			if (value.TotalMinutes > 0.0)
			{
				this.TimeoutMilliseconds = (int)timeout.Value.TotalMilliseconds;
			}
		}
	}

	public override bool HandleErrorCode(string errorCode, string message, XElement response, string details, string extra, string extraDetails)
	{
		string key;
		if ((key = errorCode) != null)
		{
			if (key == StringPool.GetString(744418499))
			{
				throw new ServiceAuthorizationException(message, response, details);
			}
			if (key == StringPool.GetString(744418535))
			{
				throw new ServiceRequestException(message, response, details);
			}
			if (key == StringPool.GetString(744418578))
			{
				throw new ServiceFailureException(message, response, details);
			}
		}
		// Any other code, including null, is reported as unhandled by returning false.
		return false;
	}

	protected override XElement BuildElement(Layers.BuildRequest request)
	{
		TimedRequest.ElementBuildState state = new TimedRequest.ElementBuildState();
		state.owner = this;
		state.context = request;
		return ExceptionFilters.Retry(new Func<XElement>(state.BuildWrapped), 2);
	}

	[DebuggerHidden]
	private XElement BuildBase(Layers.BuildRequest request)
	{
		return base.BuildElement(request);
	}

	private sealed class ElementBuildState
	{
		internal XElement BuildWrapped()
		{
			return this.owner.BuildBase(this.context);
		}

		public TimedRequest owner;

		public Layers.BuildRequest context;
	}
}
