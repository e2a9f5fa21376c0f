namespace ExportWizard
{
    /// <summary>
    /// A page of the ExportWizard export wizard: the wizard hands each page the shared options and shows the page's
    /// title and Next button (as Wizard.IExportPage does for the pages of Wizard.ExportOptions).
    /// </summary>
    public interface IWizardPage
    {
        AppState Options { get; set; }

        string Title { get; }

        bool NextEnabled { get; }
    }
}
