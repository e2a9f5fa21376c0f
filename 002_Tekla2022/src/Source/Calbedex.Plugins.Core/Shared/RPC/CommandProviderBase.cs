/// <summary>
/// Abstract base whose subclasses must supply a CommandsNamespace string.
/// </summary>
public abstract class CommandProviderBase
{
    public abstract string CommandsNamespace { get; }
}
