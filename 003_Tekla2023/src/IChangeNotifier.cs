namespace a
{
    /// <summary>
    /// Marks a wizard page or view model that raises events when its state changes
    /// (a copy of App.Wizard.IChangeNotifier for the pages in namespace a).
    /// </summary>
    public interface IChangeNotifier
    {
    }
}
