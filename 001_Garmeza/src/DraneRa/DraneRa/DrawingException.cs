using System;

/// <summary>The drawing converter reported that it could not read the drawing (a "CHYBA" record with the reason).</summary>
internal sealed class DrawingException : Exception
{
	public DrawingException(string message) : base(message)
	{
	}
}
