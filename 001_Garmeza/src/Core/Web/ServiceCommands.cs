/// <summary>
/// Base for command sets; each subclass names its commands namespace.
/// </summary>
public abstract class ServiceCommands {
    public abstract string CommandsNamespace {
        get;
    }
}
