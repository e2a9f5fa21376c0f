namespace ChangeSummary
{
    /// <summary>
    /// A step of the change-summary wizard (WizardControl.Steps): the control shows it and the wizard window
    /// (MainWindow2) drives it through these members. The wizard hands each step the one DrawingPackage it fills.
    /// Going back, the wizard leaves the current step (OnExport), skips the steps that do not apply (ShouldSkip) and
    /// enters the step it lands on (OnNavigatedBack); the window's Next button asks the current step to save and
    /// complete (OnCancel); the step menu greys out the steps that are off (IsInDesignMode).
    /// </summary>
    public interface IDrawingView
    {
        DrawingPackage Options { get; set; }

        bool NextEnabled { get; }

        string Title { get; }

        void OnExport();

        bool ShouldSkip();

        void OnNavigatedBack();

        void OnCancel();

        bool IsInDesignMode();
    }
}
