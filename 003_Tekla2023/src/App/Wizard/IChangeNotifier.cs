namespace App.Wizard
{
    /// <summary>
    /// Marks a wizard page or view model that raises events when its state changes.
    /// </summary>
    public interface IChangeNotifier
    {
    }
}
