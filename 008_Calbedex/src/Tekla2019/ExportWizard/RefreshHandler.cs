namespace App.ExportWizard
{
    /// <summary>
    /// Raised by a step of the export wizard when it is done or its state changed (ExportPage.ExportRequested,
    /// ExportScopePage.Refreshed, ConfirmStartStep.Confirmed and NextButtonPressed).
    /// </summary>
    public delegate void RefreshHandler();
}
