namespace Wizard
{
    /// <summary>
    /// A page of the export wizard of namespace Wizard (the 2022 pages): the export job it edits, its title,
    /// and whether the wizard may go on to the next page. Same role as App.Wizard.IExportStep.
    /// </summary>
    public interface IExportStep
    {
        DrawingExportJob Options { get; set; }

        string Title { get; }

        bool NextEnabled { get; }
    }
}
