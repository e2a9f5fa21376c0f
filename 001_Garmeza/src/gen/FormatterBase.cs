using System;

/// <summary>
/// Base of the exceptions that an export throws when the service did not answer as expected;
/// the message says what failed, the inner exception why.
/// </summary>
internal abstract class FormatterBase : Exception
{
	protected FormatterBase(string message) : base(message)
	{
	}

	protected FormatterBase(string message, Exception inner) : base(message, inner)
	{
	}
}
