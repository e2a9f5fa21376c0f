namespace App.Wizard
{
    /// <summary>
    /// Tells a wizard page's owner that the page has finished its work (uploaded, exported, refreshed).
    /// </summary>
    public delegate void ChangedHandler();
}
