public abstract class CommandsBase
{
    /// <summary>
    /// The javascript behaviour must have the same name
    /// </summary>
    public abstract string CommandsNamespace { get; }

}
