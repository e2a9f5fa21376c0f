// The names that the step pages of the older export wizard (002 Wizard.ImportPage, LevelMappingDialog, PopUp,
// BasePointPage, LevelMappingPanel; 008 ChangeSummaryView) give to the wizard's step interfaces and to the call a page
// makes to its wizard. The build holds it under the name that the built pages use:
// - UploadCompletedHandler: the page's request to its wizard to go on (invoked with no arguments)
//   = Wizard.ExportRequestHandler.
global using UploadCompletedHandler = Wizard.ExportRequestHandler;
