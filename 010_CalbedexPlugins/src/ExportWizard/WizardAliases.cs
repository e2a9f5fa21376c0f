// The names that the pages of the ExportWizard export wizard (ExportPanel) give to the built step types of the export
// wizard (002_Tekla2022/src/Wizard/WizardPages.cs):
// - IWizardStep: a page or view model whose state changes = Wizard.INotifyStateChanged (a marker).
// - LevelChangedHandler: the page's request to its wizard to go on (invoked with no arguments) = Wizard.ExportRequestHandler.
global using IWizardStep = Wizard.INotifyStateChanged;
global using LevelChangedHandler = Wizard.ExportRequestHandler;
