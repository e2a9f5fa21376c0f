// SavedHandler: the name that the step pages of the change-summary wizard (ViewSelectionPage.Completed, AgendaStep.Saved,
// LevelMappingView.Applied, DrawingUploadView.ItemsChanged, ExportWizardPage.Saved) give to a page's request to its
// wizard to go on (invoked with no arguments). The build holds it as Wizard.ExportRequestHandler (002 WizardPages.cs),
// as it holds ActionHandler (002 ActionHandlerAliases.cs).
global using SavedHandler = Wizard.ExportRequestHandler;
