// RefreshHandler: the name that the step pages of the App.ExportWizard export wizard (ExportPage.ExportRequested,
// ExportScopePage.Refreshed, ConfirmStartStep.Confirmed/NextButtonPressed) give to a page's request to its wizard
// (invoked with no arguments). The build holds it as Wizard.ExportRequestHandler (002 WizardPages.cs), as it holds
// ActionHandler (002 ActionHandlerAliases.cs).
global using RefreshHandler = Wizard.ExportRequestHandler;
