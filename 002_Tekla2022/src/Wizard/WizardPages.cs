namespace Wizard
{
    /// <summary>A request of a wizard page to its wizard (go on, save the page, close).</summary>
    public delegate void ExportRequestHandler();
}
