using System;

namespace Calbedex.Plugins.Core.Comments
{
    /// <summary>
    /// Marks a class whose public methods the web page calls as commands (a ServiceCommands subclass with a CommandsNamespace).
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
    internal sealed class CommandsAttribute : Attribute
    {
    }
}
