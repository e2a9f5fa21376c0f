/*
 * Event payload carrying a name, a message and a source string; the constructor routes all three
 * through the setters, and the setters stay public, so the values can be replaced after
 * construction.
 */
using System;

public sealed class MessageEventArgs : EventArgs
{
	private string name;

	private string message;

	private string source;

	public MessageEventArgs(string name, string message, string source)
	{
		SetName(name);
		SetMessage(message);
		SetSource(source);
	}

	public string GetName()
	{
		return name;
	}

	public void SetName(string value)
	{
		name = value;
	}

	public string GetMessage()
	{
		return message;
	}

	public void SetMessage(string value)
	{
		message = value;
	}

	public string GetSource()
	{
		return source;
	}

	public void SetSource(string value)
	{
		source = value;
	}
}
