namespace a
{
    /// <summary>
    /// Marks a wizard page or view model that raises events when its state changes
    /// (the obfuscated name of App.Wizard.IChangeNotifier, used by the pages in namespace a).
    /// </summary>
    public interface oi
    {
    }
}
