namespace App.Wizard
{
    /// <summary>
    /// A page of the export wizard (WizardControl): it shares the wizard's options, says whether the user may go on
    /// and whether it is skipped, and is told when it is shown, left, loaded and confirmed.
    /// </summary>
    public interface IExportStep
    {
        DrawingExport Options { get; set; }

        string Title { get; }

        bool NextEnabled { get; }

        bool IsSkipped();

        void OnActivated();

        void OnDeactivated();

        void Proceed();

        void BeginLoad();
    }
}
