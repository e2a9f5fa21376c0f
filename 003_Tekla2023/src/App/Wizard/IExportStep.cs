namespace App.Wizard
{
    /// <summary>
    /// A page of the export wizard: the options it edits, its title, and whether the wizard may go on to the next page.
    /// </summary>
    public interface IExportStep
    {
        DrawingExport Options { get; set; }

        string Title { get; }

        bool NextEnabled { get; }
    }
}
