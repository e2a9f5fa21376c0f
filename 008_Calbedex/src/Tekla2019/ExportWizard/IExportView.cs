namespace App.ExportWizard
{
    /// <summary>
    /// A step of the export wizard (WizardControl.Steps): the wizard hands each step the one DrawingExportModel it fills
    /// and shows the current step's title and Next button. Going back, the wizard leaves the current step (Leave), skips
    /// the steps that do not apply (ShouldSkip) and loads the step it lands on (Load); the window's Next button asks the
    /// current step to save and complete (Complete); the step menu greys out the steps that are off (IsDisabled).
    /// </summary>
    public interface IExportView
    {
        DrawingExportModel Options { get; set; }

        bool NextEnabled { get; }

        string Title { get; }

        void Leave();

        bool ShouldSkip();

        void Load();

        void Complete();

        bool IsDisabled();
    }
}
