namespace Wizard
{
    /// <summary>
    /// Tells a wizard page's owner that the page has finished its work (committed, completed).
    /// Same role as App.Wizard.ChangedHandler.
    /// </summary>
    public delegate void ChangedHandler();
}
