using System;

/// <summary>
/// The web page called a method that the command class does not have (CallDispatcher.InvokeTarget).
/// </summary>
internal sealed class MethodNotFoundException : Exception
{
    public MethodNotFoundException(string message) : base(message)
    {
    }
}
