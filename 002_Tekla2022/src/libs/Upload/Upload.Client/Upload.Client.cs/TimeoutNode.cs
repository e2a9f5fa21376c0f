/*
 * Form builder that applies an optional communication timeout and turns a Timeout web function
 * result into a stuck-package exception.
 */
using System;
using System.Xml.Linq;

internal sealed class TimeoutNode : MultipartFormBuilder
{
	public TimeoutNode(string message, TimeSpan? timeout) : base(message, null) 
	{
		// A null or non-positive timeout keeps the base default; 90 seconds gives 90000 ms.
		if (timeout != null && timeout.Value.TotalMinutes > 0) 
		{
			TimeSpan tspan = timeout.Value;
			CommunicationTimeoutMilliseconds = (int)tspan.TotalMilliseconds;
		}
	}

	public override bool ValidateNode(string webFunctionName, string webFunctionParameter, 
		XElement webReturnValue, string error) 
	{
		string webFunctionName1 = webFunctionName;
		if (webFunctionName1 == "Timeout") 
		{
			string webFunctionName2 = webFunctionParameter;
			XElement webReturnValue1 = webReturnValue;
			throw new Package_Stuck_Exception(webFunctionName2, webReturnValue1, error);
		}
		// Every other function name returns false.
		return false;
	}
}
