namespace ChangeSummary
{
    /// <summary>
    /// Raised by a step of the change-summary wizard when it has saved its choices into the DrawingPackage and is done
    /// (ViewSelectionPage.Completed, AgendaStep.Saved, LevelMappingView.Applied, DrawingUploadView.ItemsChanged, ...).
    /// </summary>
    public delegate void SavedHandler();
}
